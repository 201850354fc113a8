/*
 * A draggable baked item holding a recipe string and the Consumable that the guests' reactions
 * read. The Consumable is parsed from the recipe or, for pancakes and candy, built directly, and
 * if the item is destroyed while idle it is added back to the Inventory.
 */
using UnityEngine;
using System.Collections.Generic;

public class BakeryGrabby : Grabby {
	public string recepie;
	public Consumable consumable;
	public void SetRecepie(string recepie) {
		this.recepie = recepie;
		this.consumable = RecepieParser.RetrieveValuesFromRecepie(recepie);
	}

	public void ProduceFakeRecepieForPancake(){
		this.recepie = "pancake";
		this.consumable = new Consumable();
		this.consumable.type = ConsumableType.pancake;
		// The current sprite frame's name sets the quality: digits 1 to 4 give undone, perfect, ok
		// and burned, and Cream names also set hasCream. For example, "PancakeCream4" gives burned
		// with cream. A name that matches no case leaves the Consumable's defaults.
		switch(gameObject.GetComponent<exSprite>().atlas.elements[gameObject.GetComponent<exSprite>().index].name){
		case "Pancake1":
			consumable.pancakeQuality = PancakeQuality.undone;
			break;
		case "Pancake2":
			consumable.pancakeQuality = PancakeQuality.perfect;
			break;
		case "Pancake3":
			consumable.pancakeQuality = PancakeQuality.ok;
			break;
		case "Pancake4":
			consumable.pancakeQuality = PancakeQuality.burned;
			break;
		case "PancakeCream1":
			consumable.pancakeQuality = PancakeQuality.undone;
			consumable.hasCream = true;
			break;
		case "PancakeCream2":
			consumable.pancakeQuality = PancakeQuality.perfect;
			consumable.hasCream = true;
			break;
		case "PancakeCream3":
			consumable.pancakeQuality = PancakeQuality.ok;
			consumable.hasCream = true;
			break;
		case "PancakeCream4":
			consumable.pancakeQuality = PancakeQuality.burned;
			consumable.hasCream = true;
			break;
		}
	}

	public void ProduceFakeRecepieForCandy(){
		this.recepie = "candy";
		this.consumable = new Consumable();
		this.consumable.type = ConsumableType.candy;
	}
	private void OnDestroy()
	{
		// Only an item that is not held, returning or locked is added back. Its InventoryItem data
		// must be CandyData or PancakeData to match the consumable's type, or the cast throws.
		if(state == GrabbyState.Idle){
			if(consumable.type == ConsumableType.candy){
				Inventory.Instance.AddCandy(((CandyData)gameObject.GetComponent<InventoryItem>().data).candyType);
			} else if(consumable.type == ConsumableType.pancake){
				Inventory.Instance.AddPancake(((PancakeData)gameObject.GetComponent<InventoryItem>().data));
			}
		}
	}
}
