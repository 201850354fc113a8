/*
 * Gives one character its reaction sounds and its taste rules. For drinks, coffee brings the
 * Disgusting animation and a bad-taste sound, and every other liquid brings Delicious. Bakery
 * items go through IsEnjoyable: candy and perfect pancakes always pass, and anything else passes
 * only when it stays within every MAX_ACCEPTABLE limit. Items that fail get Hot when too spicy and
 * Disgusting otherwise; after the reaction the plate count is reduced through the
 * TeaPartyController.
 */
using UnityEngine;
using System.Collections;

public class TP_Annika : Consumer {

    public static readonly string disgustingAnim = "Disgusting";
    public static readonly string deliciousAnim = "Delicious";
    public static readonly string happyAnim = "Happy";
    public static readonly string hotAnim = "Hot";
    public static readonly string speakAnim = "Speak";

    /// <summary>
    /// Limits are inclusive: a sweet value of 35 passes and 36 fails.
    /// </summary>
    public static readonly int MAX_ACCEPTABLE_SWEET = 35;
    public static readonly int MAX_ACCEPTABLE_SALT = 10;
    public static readonly int MAX_ACCEPTABLE_SPICY = 10;
    public static readonly int MAX_ACCEPTABLE_VEGETABLE = 100;

    /// <summary>
    /// Without initializers these are 0, so any positive disgusting or extreme value fails the
    /// limit check.
    /// </summary>
    public static readonly int MAX_ACCEPTABLE_DISGUSTING;
    public static readonly int MAX_ACCEPTABLE_EXTREME;


    protected override void SetSounds(){
        // Base first, so the slurp clips and looping source exist before the character's own
        // sounds are added.
        base.SetSounds();
        
        goodTasteSounds = new AudioClip[]{
            Guttural.GetGuttural("UnlocalizedSounds/Annika/Smask_0"),
            Guttural.GetGuttural("UnlocalizedSounds/Annika/Smask_1"),
            Guttural.GetGuttural("UnlocalizedSounds/Annika/Smask_2"),
            Guttural.GetGuttural("UnlocalizedSounds/Annika/Smask_4"),
            Guttural.GetGuttural("UnlocalizedSounds/Annika/Smask_5"),
            Guttural.GetGuttural("UnlocalizedSounds/Annika/Smask_6"),
            Guttural.GetGuttural("UnlocalizedSounds/Annika/Smask_7")
        };
        badTasteSounds = new AudioClip[]{
            Guttural.GetGuttural("UnlocalizedSounds/Annika/Smask_Fel_0"),
            Guttural.GetGuttural("UnlocalizedSounds/Annika/Smask_Fel_1"),
            Guttural.GetGuttural("UnlocalizedSounds/Annika/Smask_Fel_2"),
            Guttural.GetGuttural("UnlocalizedSounds/Annika/Smask_Fel_3"),
            Guttural.GetGuttural("UnlocalizedSounds/Annika/Smask_Fel_4")
        };
        happySounds = new AudioClip[]{
            Guttural.GetGuttural("UnlocalizedSounds/Annika/Fniss_0"),
            Guttural.GetGuttural("UnlocalizedSounds/Annika/Fniss_1"),
            Guttural.GetGuttural("UnlocalizedSounds/Annika/Fniss_2")
        };


        // Chew sound is loaded by a bare key, without the folder prefix the other clips use.
        chewSound = Guttural.GetGuttural("PIPPI_Smask_4");
    }

    public override IEnumerator ReactToDrink(LiquidType liquidType){
        consumerState = ConsumerState.Reacting;

        string reactionAnim = null;
        AudioClip reactionSound = null;

        // Only coffee is refused; every other liquid type, tea included, counts as delicious.
        if(liquidType == LiquidType.Coffee){
            reactionAnim    = disgustingAnim;
            reactionSound = RandomBadTastingSound();
        }
        else{

            reactionAnim    = deliciousAnim;
            reactionSound   = RandomGoodTastingSound();
        }

        GameController.PlaySound(reactionSound);
        // Waits the full reaction clip before returning to Idle.
        yield return new WaitForSeconds(PlayAnimation(reactionAnim));
        consumerState = ConsumerState.Idle;
    }

    public override IEnumerator ReactToBakery(BakeryGrabby grabby, TeaPartyController tpc){
        consumerState = ConsumerState.Reacting;

        Debug.Log("eating: " + grabby.consumable + "\nrecepie: " + grabby.recepie);

        string reactionAnim = null;
        AudioClip reactionSound = null;
        
        // Candy and perfect pancakes bypass the limits; other pancake qualities must meet them.
        if(IsEnjoyable(grabby.consumable)){
            reactionAnim    = RandomEnjoyAnimationString();
            reactionSound   = RandomGoodTastingSound();
        }
        else{

            // decide whether to react with "Disgusting" or "Hot"
            if(grabby.consumable.spicy > MAX_ACCEPTABLE_SPICY){
                // Spiciness decides the animation even when other values also fail: spicy 12 with
                // sweet 50 gives Hot.
                reactionAnim = hotAnim;
            }
            else{
                reactionAnim = disgustingAnim;
            }

            reactionSound = RandomBadTastingSound();
        }

        GameController.PlaySound(reactionSound);
        yield return new WaitForSeconds(PlayAnimation(reactionAnim));
        consumerState = ConsumerState.Idle;

        // The plate count drops only after the reaction ends and the state is Idle again.
        tpc.ReducePlateContentCount(grabby);
    }

    string RandomEnjoyAnimationString(){
        // Random.Range(0, 2) yields 0 or 1, so each animation comes up about half the time.
        return Random.Range(0, 2) > 0 ? happyAnim : deliciousAnim;
    }

    /// <summary>
    /// All six limits must hold together: spicy 5, salty 5, sweet 30 and everything else 0 passes,
    /// but raising sweet to 36 makes it fail.
    /// </summary>
    public bool IsEnjoyable(Consumable consumable){
        return  consumable.type == ConsumableType.candy 
            || (consumable.type == ConsumableType.pancake && consumable.pancakeQuality == PancakeQuality.perfect)
            || (consumable.spicy <= MAX_ACCEPTABLE_SPICY 
                && consumable.salty <= MAX_ACCEPTABLE_SALT 
                && consumable.sweet <= MAX_ACCEPTABLE_SWEET 
                && consumable.extreme <= MAX_ACCEPTABLE_EXTREME
                && consumable.discusting <= MAX_ACCEPTABLE_DISGUSTING
                && consumable.vegetable <= MAX_ACCEPTABLE_VEGETABLE);
    }
}
