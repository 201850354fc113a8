/*
 * Keeps bonus-item progress in PlayerPrefs as colon-separated name lists, one found list and one
 * not-found list for each of three item types (curses, clothes, accessories). InitItemLists seeds
 * the not-found lists. SetRandomBonusItem picks the next type by rotating on from VV_LastItemType
 * past completed types, then stores a random not-found name as the current bonus item. On Start
 * the component finds that name in bonusItems and activates the match. SetItemAsFound moves the
 * name between lists for the stored type, raises completion flags when a list empties, and
 * immediately picks the next item.
 */
using UnityEngine;

public class BonusItemsManager : MonoBehaviour {
	
	public GameObject[] bonusItems;
	
	private const int curseItem = 1;
	private const int clothesItem = 2;
	private const int accessoriesItem = 3;
	
	void Start () {
		
		// BonusItem is added before activation, so it is already attached when the object and its
		// children become active.
		GameObject bonusItem = GetTodaysBonusItem();
		if(bonusItem != null) {
			bonusItem.AddComponent<BonusItem>();
			bonusItem.SetActiveRecursively(true);
		}
	}
	
	private GameObject GetTodaysBonusItem() {
		
		string bonusItemName = PlayerPrefs.GetString("VV_BonusItemName");
		
		// An unset or cleared key yields an empty string, which means no bonus item is shown at
		// all.
		if(bonusItemName != string.Empty) {
		
			for(int i = 0; i < bonusItems.Length; i++) {
				// Matching is by exact GameObject name, so the names in the stored lists must
				// equal the scene object names.
				if(bonusItems[i].name == bonusItemName) {
					return bonusItems[i];
				}
			}
		}
		
	
		return null;
	}
	
	public static void SetRandomBonusItem() {
		
		// This guard keeps GetNewItemType from looping forever, because that flag is set only once
		// all three type flags are 1.
		if(PlayerPrefs.GetInt("VV_AllItemsFound") == 0) {
			
			int itemType = GetNewItemType();
			PlayerPrefs.SetInt("VV_BonusItemType", itemType);
			
			print("item type: " + itemType);
			
			string bonusItem = string.Empty;
			
			if(itemType == curseItem) {
				bonusItem = GetRandomNotFoundItem("VV_BonusCursesNotFound");
			}
			else if(itemType == clothesItem) {
				bonusItem = GetRandomNotFoundItem("VV_BonusClothesNotFound");
			}
			else if(itemType == accessoriesItem) {
				bonusItem = GetRandomNotFoundItem("VV_BonusAccessoriesNotFound");
			}
		
			PlayerPrefs.SetString("VV_BonusItemName", bonusItem);
		
			print ("Current bonus item: " + bonusItem);
		}
	}
	
	public static string[] GetFoundCurses() {
		
		string curses = PlayerPrefs.GetString("VV_BonusCursesFound");
		
		if(curses != string.Empty) {
		
			// An empty stored string is handled separately because Split would otherwise return
			// one empty element instead of an empty array.
			return curses.Split(':');
		}
		else {
			return new string[0];
		}
	}
	
	public static bool ClothingItemIsFound(string clothesName) {
		string clothesNotFoundList = PlayerPrefs.GetString("VV_BonusClothesNotFound");
		// This checks for a substring of the whole stored string, not for an exact list element.
		if(clothesNotFoundList.Contains(clothesName)) {
			return false;
		}
		else {
			return true;
		}

	}
	
	public static bool AccessoryIsFound(string accessoryName) {
		string accessorieNotFoundList = PlayerPrefs.GetString("VV_BonusAccessoriesNotFound");
		if(accessorieNotFoundList.Contains(accessoryName)) {
			return false;
		}
		else {
			return true;
		}

	}
	
	
	private static string GetRandomNotFoundItem(string itemKey) {
		
		string[] itemKeys = PlayerPrefs.GetString(itemKey).Split(':');
		
		if(itemKeys.Length > 0) {
			int randomItem = Random.Range(0, itemKeys.Length);
			return itemKeys[randomItem];
		}
		else {
			return string.Empty;
		}
	}
	
	public static void SetItemAsFound(string itemName) {
		
		// The list to update comes from the stored type of the current bonus item, not from the
		// name passed in.
		int itemType = PlayerPrefs.GetInt("VV_BonusItemType");
		
		if(itemType == curseItem) {
			AdjustItemLists(itemName, "VV_BonusCursesFound", "VV_BonusCursesNotFound", "VV_AllCursesFound");
		}
		else if(itemType == clothesItem) {
			AdjustItemLists(itemName, "VV_BonusClothesFound", "VV_BonusClothesNotFound", "VV_AllClothesFound");
		}
		else if(itemType == accessoriesItem) {
			AdjustItemLists(itemName, "VV_BonusAccessoriesFound", "VV_BonusAccessoriesNotFound", "VV_AllAccessoriesFound");
		}
		
		PlayerPrefs.SetString("VV_BonusItemName",string.Empty);
		// Recording the type here makes the next rotation start after it, so consecutive bonus
		// items differ in type while other types remain.
		PlayerPrefs.SetInt("VV_LastItemType", itemType);
		
		SetRandomBonusItem();
	}
	
	private static void AdjustItemLists(string itemName, string itemsFoundKey, string itemsNotFoundKey, string allItemsFoundKey) {
		
		string itemsFoundString = PlayerPrefs.GetString(itemsFoundKey);
			
		if(itemsFoundString.Length > 0) {
			itemsFoundString += ":" + itemName;
		}
		else {
			itemsFoundString = itemName;
		}

		PlayerPrefs.SetString(itemsFoundKey, itemsFoundString);

		
		// Example: not-found "a:b:c" with itemName "b" rebuilds as "a:c:", and the trailing colon
		// is trimmed to "a:c".
		string[] itemsNotFoundString = PlayerPrefs.GetString(itemsNotFoundKey).Split(':');
		string newItemsNotFoundString = string.Empty;
		foreach(string itemString in itemsNotFoundString) {
			if(itemString != itemName) {
				newItemsNotFoundString += itemString + ":";
			}
		}
			
		// An empty result means the removed name was the last one of this type, so the completion
		// flag is set before the empty list is saved.
		if(newItemsNotFoundString.Length > 0) {
			newItemsNotFoundString = newItemsNotFoundString.Substring(0, newItemsNotFoundString.Length - 1);
		}
		else {
			// spiller har fundet alle items af typen, flag this...
			PlayerPrefs.SetInt(allItemsFoundKey, 1);
			AllBonusItemsFoundCheck();
		}
			
		PlayerPrefs.SetString(itemsNotFoundKey, newItemsNotFoundString);
		
	}
	
	private static int GetNewItemType() {
		
		int lastItemType = PlayerPrefs.GetInt("VV_LastItemType");
		// The search starts one past the last type and wraps 3 to 1. With last type 3 and curses
		// complete, it tries 1, skips it, and returns 2. An unset last type of 0 starts at 1.
		int newItemType = lastItemType;
		
		do {
			newItemType++;
			if(newItemType > 3) {
				newItemType = 1;
			}
		}
		while (AllItemsOfTypeFound(newItemType)); // if all items af the given type are found, get another type
		
		return newItemType;
	}
	
	private static bool AllItemsOfTypeFound(int type) {
		int itemValue = 0;
		
		if(type == curseItem) {
			itemValue = PlayerPrefs.GetInt("VV_AllCursesFound");
		}
		else if(type == clothesItem) {
			itemValue = PlayerPrefs.GetInt("VV_AllClothesFound");
		}
		else if(type == accessoriesItem) {
			itemValue = PlayerPrefs.GetInt("VV_AllAccessoriesFound");
		}
		
		if(itemValue == 1) {
			return true;
		}		
		else {
			return false;
		}
	}
	
	public static void InitItemLists() {
		
		// This builds "curseHidden0:curseHidden1:...:curseHidden19".
		int noOfCurses = 20;
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		
		for(int i = 0; i < noOfCurses; i++) {
			sb.Append("curseHidden");
			sb.Append(i);
			
			if(i != noOfCurses-1) {
				sb.Append(":");
			}
		}
		
		string curseList = sb.ToString();
		PlayerPrefs.SetString("VV_BonusCursesNotFound", curseList);
		
		TextAsset clothesFile = (TextAsset)Resources.Load("BonusClothes");
		TextAsset accessoriesFile = (TextAsset)Resources.Load("BonusAccessories");
		
		// The text assets are stored as they are, so their contents must already use the
		// colon-separated format.
		PlayerPrefs.SetString("VV_BonusClothesNotFound", clothesFile.text);
		PlayerPrefs.SetString("VV_BonusAccessoriesNotFound", accessoriesFile.text);

	}
	
	
	public static void AllBonusItemsFoundCheck() {
		int numberOfItemTypes = 0;
		
		// Each flag is written only as 1 by AdjustItemLists, so a sum of 3 means every type is
		// complete.
		numberOfItemTypes += PlayerPrefs.GetInt("VV_AllCursesFound");
		numberOfItemTypes += PlayerPrefs.GetInt("VV_AllClothesFound");
		numberOfItemTypes += PlayerPrefs.GetInt("VV_AllAccessoriesFound");
		
		if(numberOfItemTypes == 3) {
			PlayerPrefs.SetInt("VV_AllItemsFound", 1);
		}
		
		
	}
	
}
