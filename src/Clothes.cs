/*
 * Describes one clothing item. Its kind decides whether it goes on as a bottom, top or dress and
 * how many sleeve sprites it uses.
 */
using UnityEngine;

public class Clothes : MonoBehaviour {
	public ClothesType clothesType;
	/// <summary>
	/// Index 0 is the body sprite, 1 and 2 are the upper left and right sleeves, and 3 and 4 are
	/// the lower left and right sleeves.
	/// </summary>
	public exSprite[] clothesSprites;
	
	public bool placeUnderBottom;

	private void Awake () {
		// Cuts the name at its last '(', so "Shirt(Clone)" becomes "Shirt", which matches the
		// prefab name that Character saves and later loads.
		if(gameObject.name.Contains("(")) {
			int startIndexOfParanthesis = gameObject.name.LastIndexOf('(');
			gameObject.name = gameObject.name.Substring(0, startIndexOfParanthesis);
		}

		GetClothesSprites();
		
	}

	public bool IsBottom() {
		if(clothesType == ClothesType.Bottom) {
			return true;
		}
		return false;
	}
	public bool IsTop() {
		if(clothesType == ClothesType.Top_LongSleeve) {
			return true;
		}
		if(clothesType == ClothesType.Top_ShortSleeve) {
			return true;
		}
		if(clothesType == ClothesType.Top_Sleeveless) {
			return true;
		}
		return false;
	}
	public bool IsDress() {
		if(clothesType == ClothesType.Dress_LongSleeve) {
			return true;
		}
		if(clothesType == ClothesType.Dress_ShortSleeve) {
			return true;
		}
		if(clothesType == ClothesType.Dress_Sleeveless) {
			return true;
		}
		return false;
	}
	public bool IsSleeveless() {
		if(clothesType == ClothesType.Dress_Sleeveless || clothesType == ClothesType.Top_Sleeveless) {
			return true;
		}
		return false;
	}
	public bool IsShortSleeve() {
		if(clothesType == ClothesType.Dress_ShortSleeve || clothesType == ClothesType.Top_ShortSleeve) {
			return true;
		}
		return false;
	}
	public bool IsLongSleeve() {
		if(clothesType == ClothesType.Dress_LongSleeve || clothesType == ClothesType.Top_LongSleeve) {
			return true;
		}
		return false;
	}

	public exSprite[] GetClothesSprites() {
		return clothesSprites;
	}
}
