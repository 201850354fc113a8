/*
 * A second guest with his own sounds and a stricter taste: coffee disgusts him, other drinks
 * delight him, and baked items are judged by his own IsEnjoyable. Each reaction plays a sound and
 * an animation and sets consumerState back to Idle when the animation ends. For food, he then
 * tells the TeaPartyController to reduce the plate count. Unlike TP_Pippi, he makes no spoken
 * comment.
 */
using System.Collections;
using UnityEngine;

public class TP_Tommy : Consumer {
	public static readonly string disgustingAnim = "Disgusting";
	public static readonly string deliciousAnim = "Delicious";
	public static readonly string happyAnim = "Happy";
	public static readonly string hotAnim = "Hot";
	public static readonly string speakAnim = "Speak";
	/// <summary>
	/// Only spicy, disgusting and extreme limits exist. IsEnjoyable uses the last two, and
	/// MAX_ACCEPTABLE_SPICY only picks the hot animation.
	/// </summary>
	public static readonly int MAX_ACCEPTABLE_SPICY = 35;
	public static readonly int MAX_ACCEPTABLE_DISGUSTING = 40;
	public static readonly int MAX_ACCEPTABLE_EXTREME = 10;

	protected override void SetSounds()
	{
		base.SetSounds();
		goodTasteSounds = new AudioClip[]{
			Guttural.GetGuttural("UnlocalizedSounds/Tommy/Smask_0"),
			Guttural.GetGuttural("UnlocalizedSounds/Tommy/Smask_2"),
			Guttural.GetGuttural("UnlocalizedSounds/Tommy/Smask_3"),
			Guttural.GetGuttural("UnlocalizedSounds/Tommy/Smask_4")
		};
		badTasteSounds = new AudioClip[]{
			Guttural.GetGuttural("UnlocalizedSounds/Tommy/Smask_Fel_0"),
			Guttural.GetGuttural("UnlocalizedSounds/Tommy/Smask_Fel_1"),
			Guttural.GetGuttural("UnlocalizedSounds/Tommy/Smask_Fel_2")
		};
		happySounds = new AudioClip[]{
			Guttural.GetGuttural("UnlocalizedSounds/Tommy/Skratt_0"),
			Guttural.GetGuttural("UnlocalizedSounds/Tommy/Skratt_1"),
			Guttural.GetGuttural("UnlocalizedSounds/Tommy/Skratt_2"),
			Guttural.GetGuttural("UnlocalizedSounds/Tommy/Skratt_3"),
			Guttural.GetGuttural("UnlocalizedSounds/Tommy/Skratt_4")
		};
		chewSound = Guttural.GetGuttural("PIPPI_Smask_4");
	}
	public override IEnumerator ReactToDrink(LiquidType liquidType)
	{
		consumerState = ConsumerState.Reacting;
		string reactionAnim = null;
		AudioClip reactionSound = null;
		
		if(liquidType == LiquidType.Coffee)
		{
			reactionAnim = disgustingAnim;
			reactionSound = RandomBadTastingSound();
		}
		else
		{
			reactionAnim = deliciousAnim;
			reactionSound = RandomGoodTastingSound();
		}
		
		GameController.PlaySound(reactionSound);
		yield return new WaitForSeconds(PlayAnimation(reactionAnim));
		consumerState = ConsumerState.Idle;
	}
	public override IEnumerator ReactToBakery(BakeryGrabby grabby, TeaPartyController tpc)
	{
		consumerState = ConsumerState.Reacting;
		Debug.Log("eating: " + grabby.consumable + "\nrecepie: " + grabby.recepie);
		
		string reactionAnim = null;
		AudioClip reactionSound = null;
		if(IsEnjoyable(grabby.consumable))
		{
			reactionAnim = RandomEnjoyAnimationString();
			reactionSound = RandomGoodTastingSound();
		}
		else
		{
			// Spiciness decides only the animation here; for example, spicy 50 shows hotAnim and
			// spicy 30 shows disgustingAnim.
			if(grabby.consumable.spicy > MAX_ACCEPTABLE_SPICY)
			{
				reactionAnim = hotAnim;
			}
			else
			{
				reactionAnim = disgustingAnim;
			}
			reactionSound = RandomBadTastingSound();
		}
		GameController.PlaySound(reactionSound);
		yield return new WaitForSeconds(PlayAnimation(reactionAnim));
		consumerState = ConsumerState.Idle;

		// Called only once the reaction animation has ended.
		tpc.ReducePlateContentCount(grabby);
	}
	private string RandomEnjoyAnimationString()
	{
		return Random.Range(0, 2) > 0 ? happyAnim : deliciousAnim;
	}
	public bool IsEnjoyable(Consumable consumable)
	{
		bool result;
		
		if(consumable.type != ConsumableType.candy) 
		{
			// Candy, and pancakes with cream that are not burned, pass outright. Plain pancakes,
			// burned ones and all other items fall through to the value test.
			if(consumable.type != ConsumableType.pancake || consumable.pancakeQuality == PancakeQuality.burned || !consumable.hasCream) 
			{
				// Needs sweet of at least 40, disgusting of at most 40 and extreme of at most 10.
				// For example, sweet 40 with extreme 10 passes, while sweet 39 fails.
				result = (consumable.sweet >= 40 && consumable.discusting <= MAX_ACCEPTABLE_DISGUSTING && consumable.extreme <= MAX_ACCEPTABLE_EXTREME);
			}
			else 
			{
				result = true;
			}
		}
		else 
		{
			result = true;
		}
		return result;
	}
}
