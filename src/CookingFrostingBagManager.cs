using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the state of each frosting bag (its children), as CookingShapeManager does for the shapes.
/// </summary>
public class CookingFrostingBagManager : MonoBehaviour {

	public CookingShapeManager csm;
	public Dictionary<GameObject, string> frostingBags;

	private void Awake() {
		frostingBags = new Dictionary<GameObject, string>();
		foreach(Transform bag in transform) {
			frostingBags[bag.gameObject] = "chooseAble";
			bag.gameObject.AddComponent<CookingFrostingBag>();
		}
	}
}
