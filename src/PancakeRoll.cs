/*
 * Turns the finished pancake into a rolled pancake and sends it to the silver plate. If no data is
 * set, Init copies the three shader colors from "angledPancake(Clone)". It takes the cream count
 * from Plate and works out a darkness level. It then destroys the source pancake, clears the
 * toppings, and stores the data in the inventory unless this is the lite version. Last, it plays a
 * fold-and-slide animation and destroys itself. With data already set, InitFromData only applies
 * the stored colors and cream.
 */
using UnityEngine;
using System.Collections;

public class PancakeRoll : MonoBehaviour {

	public GameObject roll;
	public GameObject cream1;
	public GameObject cream2;
	
	Pancake pancake;
	PancakeData pancakeData;
	int creamAmount;
	
	void Start () {
		// Find the dropped pancake
		if (pancakeData == null) {
			Init();			
		} else {
			InitFromData();
		}
	}
	
	public void InitFromData() {
		roll.renderer.material.SetColor("_Color1", pancakeData.color1);
		roll.renderer.material.SetColor("_Color2", pancakeData.color2);
		roll.renderer.material.SetColor("_Color3", pancakeData.color3);
		
		// A cream count of 0 hides both cream layers, 1 to 24 hides only the second, and 25 or
		// more shows both.
		if (pancakeData.creamyness < 25) {
			cream2.renderer.enabled = false;
			if (pancakeData.creamyness == 0) {
				cream1.renderer.enabled = false;
			}
		}
	}
	
	public void Init() {
		pancake = GameObject.Find("angledPancake(Clone)").GetComponent<Pancake>();
		pancakeData = new PancakeData();
		pancakeData.color1 = pancake.GetMaterialColor("_Color1");
		pancakeData.color2 = pancake.GetMaterialColor("_Color2");
		pancakeData.color3 = pancake.GetMaterialColor("_Color3");
		
		roll.renderer.material.SetColor("_Color1", pancakeData.color1);
		roll.renderer.material.SetColor("_Color2", pancakeData.color2);
		roll.renderer.material.SetColor("_Color3", pancakeData.color3);
		
		// The roll is sized at 90% of the pancake it replaces.
		transform.localScale = pancake.gameObject.transform.localScale * 0.9f;
		
		creamAmount = Plate.instance.GetCreamAmount();
		
		pancakeData.creamyness = creamAmount;
		
		if (creamAmount < 25) {
			cream2.renderer.enabled = false;
			if (creamAmount == 0) {
				cream1.renderer.enabled = false;
			}
		}
		
		pancakeData.fryLevel = GetPancakeDarkness();
		
		// The source pancake is destroyed only after its colors and scale have been read.
		Destroy(pancake.gameObject);
		
		Plate.instance.ClearToppings();
		
		if (!Settings.IS_LITE_VERSION) {
			Inventory.Instance.AddPancake(pancakeData);
		}
		
		StartCoroutine(MoveToSilverPlateRoutine());
	}
	
	IEnumerator MoveToSilverPlateRoutine() {
		
		PancakeGameControl.instance.PlayPancakeFoldSfx();
		
		CookingPlateOpenClose plateTop = GameObject.Find("PlateTop").GetComponent<CookingPlateOpenClose>();
		GameObject plateBottom = GameObject.Find("PlateBottom");
		plateTop.OpenClose(0, 3);
		
		iTween.ShakeRotation(gameObject, iTween.Hash("z", 10f, "time", 0.75f, "easetype", iTween.EaseType.easeInOutCubic));
		
		// Waits 1.5 seconds, which also covers the 0.75 second shake.
		yield return new WaitForSeconds(1.5f);
		
		PancakeGameControl.instance.PlayPancakeSlideSfx();
		// Moves to the plate bottom's x and to 20 units above its y, leaving z as it is.
		iTween.MoveTo(gameObject, iTween.Hash("x", plateBottom.transform.position.x, "y", plateBottom.transform.position.y + 20, "time", 1.2f));
		iTween.ScaleTo(gameObject, new Vector3(5, 5, 5), 1);
		
		yield return new WaitForSeconds(1.5f);
		
		// Destroyed after the 1.2 second move has finished.
		Destroy(gameObject);
	}
	
	public int GetPancakeDarkness() {
		Color baseColor = new Color(1, 0.8784314f, 0.5176471f, 1);
		// The three channels average out to about 0.7987, so each of the four steps is about
		// 0.1997.
		float baseValue = (baseColor.r + baseColor.g + baseColor.b) / 3;
		
		// A weighted mix: color1 counts half, color3 a third and color2 a sixth, and the weights
		// add up to 1.
		Color pancakeColor = pancakeData.color2 * 0.167f + pancakeData.color3 * 0.333f + pancakeData.color1 * 0.5f;
		float pancakeColorValue = (pancakeColor.r + pancakeColor.g + pancakeColor.b) / 3;
		
		print("BaseColor: " + baseValue + " pancakeColorVal: " + pancakeColorValue);
		
		float step = baseValue / 4;
		int darkness = 4;
		// Darker pancakes match earlier steps: a value up to one step gives 4, and up to four
		// steps (the base value) gives 1. For example, 0.5 fails at 0.1997 and 0.3993 and passes
		// at 0.599, so it returns 2. Anything brighter than the base gives 0.
		for (int i = 1; i <= 4; i++) {
			if (pancakeColorValue <= i * step) {
				print("Pancake darkness: " + darkness);
				return darkness;
			}
			darkness--;
		}
		return 0;
	}
}
