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
	
	/// <summary>
	/// Replaces the raw counts with whole-number percentages of their sum. Truncation means the
	/// total can fall below 100; for example 1, 1, 1 gives 33 each. With all counts at zero, the
	/// division by zero produces NaN, and the int cast of that is undefined.
	/// </summary>
	public void CalculatePercentages () {
		float totalAmPoints = sweet + salty + spicy + extreme + discusting + vegetable + fruits;
		spicy = (int)(((float)spicy / (float)totalAmPoints) * 100);
		salty = (int)(((float)salty / (float)totalAmPoints) * 100);
		sweet = (int)(((float)sweet / (float)totalAmPoints) * 100);
		extreme = (int)(((float)extreme / (float)totalAmPoints) * 100);
		discusting = (int)(((float)discusting / (float)totalAmPoints) * 100);
		vegetable = (int)(((float)vegetable / (float)totalAmPoints) * 100);
		fruits = (int)(((float)fruits / (float)totalAmPoints) * 100);
	}
}
