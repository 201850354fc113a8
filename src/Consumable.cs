/*
 * Holds one consumable's seven ingredient scores, its pancake quality, its type and its topping
 * flags, and can rescale the scores into whole-number shares of their sum.
 */
using UnityEngine;

public class Consumable {	
	
	// Material solution
	public int sweet, salty, spicy, extreme, discusting, vegetable, fruits;
	
	public PancakeQuality pancakeQuality;
	public ConsumableType type;
	
	public bool hasCream, hasNails;
	
	public bool IsBurnt () {
		return type == ConsumableType.pancake && pancakeQuality == PancakeQuality.burned;
	}

	public override string ToString ()
	{
		return "Consumable[" + "sweet: " + sweet + " salty: " + salty + " spicy: " + spicy + " extreme: " + extreme + " discusting: " + discusting + " vegetable: " + vegetable + " fruits: " + fruits + "]";
	}
	
	public void CalculatePercentages () {
		// The total is a float so each division keeps its fraction before the cast truncates it,
		// which means shares can sum below 100: sweet 1 and salty 2 give a total of 3, then 33 and
		// 66.
		float totalPoints = sweet + salty + spicy + extreme + discusting + vegetable + fruits;
		spicy = (int)((spicy / totalPoints) * 100);
		salty = (int)((salty / totalPoints) * 100);
		sweet = (int)((sweet / totalPoints) * 100);
		extreme = (int)((extreme / totalPoints) * 100);
		discusting = (int)((discusting / totalPoints) * 100);
		vegetable = (int)((vegetable / totalPoints) * 100);
		fruits = (int)((fruits / totalPoints) * 100);
	}
}
