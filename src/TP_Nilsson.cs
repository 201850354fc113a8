/*
 * Sets up a third character whose mouth point is offset from its head, with its own collider and
 * sound sets. Drinks give the bad reaction for coffee and the good one otherwise. IsEnjoyable
 * accepts candy, any unburned pancake, or food with at least 40 fruit and zero spicy, salty,
 * extreme and disgusting values; sweetness and vegetables are not checked. After a bakery reaction
 * the plate count is reduced through the TeaPartyController.
 */
using UnityEngine;
using System.Collections;

public class TP_Nilsson : Consumer {

    /// <summary>
    /// None of these has an initializer, so each limit is 0.
    /// </summary>
    public static readonly int MAX_ACCEPTABLE_SALT;
    public static readonly int MAX_ACCEPTABLE_SPICY;
    public static readonly int MAX_ACCEPTABLE_DISGUSTING;
    public static readonly int MAX_ACCEPTABLE_VEGETABLE;
    public static readonly int MAX_ACCEPTABLE_EXTREME;

    public static readonly string disgustingAnim = "HerrNDisgusting";
    public static readonly string deliciousAnim = "HerrNDelicious";
    
    protected override void SetAnimations(){
        // A single eating animation, so the random pick always lands on it.
        eatAnims  = new string[] { "HerrNEating" };
        drinkAnim = "HerrNDrinking";
    }

    protected override void CalculateMouthAndDrinkPositions(){
        var headObject = (_gameObject.transform.FindChild("Body").FindChild("HerrNHead")).gameObject;

        // Mouth point is 12 units right and 10 units below the head's position, pinned at z -1950.
        mouthPosition    = new Vector3(headObject.transform.position.x + 12, headObject.transform.position.y - 10, -1950);
        // Drink point sits 23 units below and 21 right of the mouth point.
        drinkPosition    = mouthPosition + Vector3.down*23 + Vector3.right*21;
    }

    protected override void SetSounds(){
        base.SetSounds();
        
        goodTasteSounds = new AudioClip[]{
            Guttural.GetGuttural("UnlocalizedSounds/HerrN/HN1"),
            Guttural.GetGuttural("UnlocalizedSounds/HerrN/HN2"),
            Guttural.GetGuttural("UnlocalizedSounds/HerrN/HN3"),
            Guttural.GetGuttural("UnlocalizedSounds/HerrN/HN4"),
            Guttural.GetGuttural("UnlocalizedSounds/HerrN/HN5"),
            Guttural.GetGuttural("UnlocalizedSounds/HerrN/HN6")
        };
        badTasteSounds = new AudioClip[]{
            Guttural.GetGuttural("UnlocalizedSounds/HerrN/HNBesviken"),
            Guttural.GetGuttural("UnlocalizedSounds/HerrN/HNBesviken2"),
        };
        happySounds = new AudioClip[]{
            Guttural.GetGuttural("UnlocalizedSounds/HerrN/HN5"),
        };
        // Same bare key for the chew sound as another consumer uses, without a folder prefix.
        chewSound = Guttural.GetGuttural("PIPPI_Smask_4");
    }

    protected override void CreateCollider(){
        BoxCollider collider = _gameObject.AddComponent<BoxCollider>();
        // A 140 by 140 box centered on the object's origin, added without removing any existing
        // collider.
        collider.size = new Vector3(140, 140, 1);
        collider.center = new Vector3(0, 0, 0);
    }
    


    public override IEnumerator ReactToDrink(LiquidType liquidType){
        consumerState = ConsumerState.Reacting;

            Debug.Log(liquidType);

        string reactionAnim = null;
        AudioClip reactionSound = null;
        // Coffee gets the disappointed sounds; any other liquid gets a good-taste sound.
        if(liquidType == LiquidType.Coffee){
                reactionSound = RandomBadTastingSound();
                reactionAnim = disgustingAnim;
        }

        else{
                reactionSound = RandomGoodTastingSound();
                reactionAnim = deliciousAnim;
        }

        GameController.PlaySound(reactionSound);
        // Reaction lasts the clip's length before the state returns to Idle.
        yield return new WaitForSeconds(PlayAnimation(reactionAnim));

        consumerState = ConsumerState.Idle;
    }

    public override IEnumerator ReactToBakery(BakeryGrabby grabby, TeaPartyController tpc){
        consumerState = ConsumerState.Reacting;

        Debug.Log("eating: " + grabby.consumable + "\nrecepie: " + grabby.recepie);

        string reactionAnim = null;
        AudioClip reactionSound = null;

        
        // Failed items always use the Disgusting animation; there is no separate spicy reaction
        // here.
        if(IsEnjoyable(grabby.consumable)){
            reactionSound = RandomGoodTastingSound();
            reactionAnim = deliciousAnim;
        }

        else{
            reactionAnim = disgustingAnim;
            reactionSound = RandomBadTastingSound();
        }

        GameController.PlaySound(reactionSound);
        yield return new WaitForSeconds(PlayAnimation(reactionAnim));

        consumerState = ConsumerState.Idle;
        // Reduces the plate count only after the reaction finishes.
        tpc.ReducePlateContentCount(grabby);
        
    }

    /// <summary>
    /// Fruit 40 with every limited value at 0 passes; fruit 40 with salty 1 fails, and so does
    /// fruit 39.
    /// </summary>
    public bool IsEnjoyable(Consumable consumable){
        return     (consumable.type == ConsumableType.candy)
                || (consumable.type == ConsumableType.pancake && consumable.pancakeQuality != PancakeQuality.burned)
                || (consumable.fruits >= 40 
                        && consumable.spicy <= MAX_ACCEPTABLE_SPICY 
                        && consumable.salty <= MAX_ACCEPTABLE_SALT 
                        && consumable.extreme <= MAX_ACCEPTABLE_EXTREME
                        && consumable.discusting <= MAX_ACCEPTABLE_DISGUSTING);
    }

    public override void HappyReaction(){
        // Reuses the delicious clip and the single happy sound in place of the base Happy
        // animation.
        PlayAnimation(deliciousAnim);
        GameController.PlaySound(RandomHappySound());
    }

}
