/*
 * Makes each placed topping look a little different on Start: a random chance of an alternate
 * sprite, a random rotation about z, and a slightly varied uniform scale.
 */
using UnityEngine;

public class Topping : MonoBehaviour {
	
	public ToppingType toppingType;
	
	// Use this for initialization
	void Start () {	
		SetSprite();
		
		SetRotation();
		
		// Vary the size a tiny bit
		SetScale();
	}
	
	private void SetRotation() {
		
		float degrees = Random.Range(0f, 360f);
		transform.Rotate(0, 0, degrees);
		
	}
	
	private void SetScale() {
		
		// Any scale from 0.85 to 1.1 is applied to all three axes.
		float scale = Random.Range(0.85f, 1.1f);
		transform.localScale = new Vector3(scale, scale, scale);
		
	}
	
	private void SetSprite() {
		
		if (SwitchTexture()) {
			
			exSprite sprite = GetComponent<exSprite>();
			int index;
			switch (toppingType) {
				case ToppingType.Blueberry:
					index = sprite.atlas.GetIndexByName("BerryBlueberry2");
					sprite.SetSprite(sprite.atlas, index, false);
					break;
				case ToppingType.Chocolate:
					index = sprite.atlas.GetIndexByName("BerryChocolate2");
					sprite.SetSprite(sprite.atlas, index, false);
					break;
				case ToppingType.Raspberry:
					index = sprite.atlas.GetIndexByName("BerryRaspberry2");
					sprite.SetSprite(sprite.atlas, index, false);
					break;
				case ToppingType.Strawberry:
					// Strawberry has no alternate sprite and keeps its default.
					break;
				case ToppingType.Cream:
					index = sprite.atlas.GetIndexByName("Cream2");
					sprite.SetSprite(sprite.atlas, index, false);
					break;
			}
		}
	}
	
	private bool SwitchTexture() {
		// The integer Range excludes its upper bound, so i is 1 to 100. Half of those are odd, so
		// the switch happens exactly 50% of the time.
		int i = Random.Range(1, 101);
		i %= 2;
		if(i > 0) {
			return true;
		}
		return false;
	}
}
