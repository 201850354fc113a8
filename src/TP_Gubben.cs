/*
 * Sets up a second character with its own body hierarchy, fixed mouth and drink coordinates, its
 * own collider and sound sets. Drinks follow the same rule as elsewhere: coffee gets the bad
 * reaction (the idle clip) and other liquids the good one (singing). Bakery items pass IsEnjoyable
 * when they are candy, any pancake that is not burned, or a vegetable-heavy dish with low sweet
 * and salt and no spicy, extreme or disgusting value. After eating, the plate count is reduced
 * once the state is back to Idle.
 */
using UnityEngine;
using System.Collections;

public class TP_Gubben : Consumer {
    
    public static readonly string disgustingAnim = "LillaGIdle";
    public static readonly string deliciousAnim = "LillaGSinging";
    
    public static readonly int MAX_ACCEPTABLE_SWEET = 10;
    public static readonly int MAX_ACCEPTABLE_SALT = 10;
    /// <summary>
    /// No initializer, so the limit is 0 and any spicy value above zero fails.
    /// </summary>
    public static readonly int MAX_ACCEPTABLE_SPICY;
    public static readonly int MAX_ACCEPTABLE_VEGETABLE = 100;
    public static readonly int MAX_ACCEPTABLE_DISGUSTING;
    public static readonly int MAX_ACCEPTABLE_EXTREME;


    protected override void SetAnimations(){
        
        // Only one eating animation, so the random pick always returns it.
        eatAnims  = new string[] { "LillaGEating" };
        drinkAnim = "LillaGDrinking";
    }

    protected override void CalculateMouthAndDrinkPositions(){
        // Only mouthObject is set here; both target points are fixed coordinates, not taken from
        // the sprite.
        mouthObject = (_gameObject.transform.FindChild("LillaGCharacter").FindChild("HeadPivot")).gameObject;

        // Absolute world coordinates, so moving the character leaves the targets where they are.
        mouthPosition    = new Vector3(-250f, 287f, -1950);
        drinkPosition    = new Vector3(-230f, 243f, -1950);
    }

    protected override void SetSounds(){
        base.SetSounds();
        
        goodTasteSounds = new AudioClip[]{
            Guttural.GetGuttural("UnlocalizedSounds/LillaG/LGifonstret"),
            Guttural.GetGuttural("UnlocalizedSounds/LillaG/LGifonstret(grym)")
        };
        badTasteSounds = new AudioClip[]{
            Guttural.GetGuttural("UnlocalizedSounds/LillaG/LG2"),
            Guttural.GetGuttural("UnlocalizedSounds/LillaG/LG4")
        };
        happySounds = new AudioClip[]{
            Guttural.GetGuttural("UnlocalizedSounds/LillaG/LGifonstret"),
        };
        chewSound = Guttural.GetGuttural("UnlocalizedSounds/LillaG/LGsvalj");
    }

    protected override void SetAnimObject(){
        animObject = _gameObject.transform.FindChild("LillaGCharacter").gameObject;
    }

    protected override void CreateCollider(){
        // Adds a box without removing an existing collider, unlike the base step.
        BoxCollider collider = _gameObject.AddComponent<BoxCollider>();
        collider.size = new Vector3(190, 180, 1);
        collider.center = new Vector3(-76, 54, 0);
    }



    public override IEnumerator ReactToDrink(LiquidType liquidType){
        consumerState = ConsumerState.Reacting;

            Debug.Log(liquidType);
        AudioClip reactionSound = null;
        string reactionAnim = null;
        // Coffee is the only liquid that gets the bad reaction.
        if(liquidType == LiquidType.Coffee){
                reactionSound = RandomBadTastingSound();
                reactionAnim = disgustingAnim;
        }

        else{
                reactionSound = RandomGoodTastingSound();
                reactionAnim = deliciousAnim;
        }

            GameController.PlaySound(reactionSound);
            // Waits for the reaction clip to finish before setting Idle.
            yield return new WaitForSeconds(PlayAnimation(reactionAnim));
        consumerState = ConsumerState.Idle;
    }

    public override IEnumerator ReactToBakery(BakeryGrabby grabby, TeaPartyController tpc){
        consumerState = ConsumerState.Reacting;


        Debug.Log("eating: " + grabby.consumable + "\nrecepie: " + grabby.recepie);
        AudioClip reactionSound = null;
        string reactionAnim = null;

        
        // No Hot branch here: every failed item uses the same idle clip as its reaction.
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
        // Plate count is reduced after the state returns to Idle.
        tpc.ReducePlateContentCount(grabby);
        
    }

    /// <summary>
    /// The third branch needs vegetable between 70 and 100 inclusive: vegetable 80 with sweet 5,
    /// salty 5 and the rest 0 passes, while vegetable 60 fails whatever the other values are.
    /// </summary>
    public bool IsEnjoyable(Consumable consumable){
        return     consumable.type == ConsumableType.candy 
            || (consumable.type == ConsumableType.pancake && consumable.pancakeQuality != PancakeQuality.burned)
            || (consumable.vegetable >= 70 
                && consumable.spicy <= MAX_ACCEPTABLE_SPICY 
                && consumable.salty <= MAX_ACCEPTABLE_SALT 
                && consumable.sweet <= MAX_ACCEPTABLE_SWEET 
                && consumable.extreme <= MAX_ACCEPTABLE_EXTREME
                && consumable.discusting <= MAX_ACCEPTABLE_DISGUSTING
                && consumable.vegetable <= MAX_ACCEPTABLE_VEGETABLE);
    }

    /// <summary>
    /// Uses the singing clip in place of the base Happy animation, which this character's clips
    /// lack.
    /// </summary>
    public override void HappyReaction(){
        PlayAnimation(deliciousAnim);
        GameController.PlaySound(RandomHappySound());
    }

}
