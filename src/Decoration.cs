/*
 * Holds one tree decoration's sprite and placement. A fresh decoration from a box picks a random
 * sprite of its type. One rebuilt from saved DecorationData restores local position, start
 * position and sprite index; a tree top also takes its saved type name and hides the matching top
 * in the scene. GetData produces the record that ChristmasTree serialises, and the box collider
 * added in Start lets raycasts hit the decoration for dragging.
 */
using UnityEngine;

public class Decoration : MonoBehaviour {

	public DecorationType decorationType;
	/// <summary>
	/// Target of the return animation when a drop misses the tree; it is saved and restored with
	/// the decoration.
	/// </summary>
	public Vector3 startPos;

	/// <summary>
	/// Null for decorations taken from a box; ChristmasTree.LoadTree sets it before Start for
	/// loaded ones.
	/// </summary>
	public DecorationData data;

	private exSprite sprite;
	private int spriteIndex;

	// Use this for initialization
	void Start () {
		sprite = GetComponent<exSprite>();

		if(data == null) {
			InitSprite();
			startPos = transform.position;
		} else {
			transform.localPosition = data.localPosition;
			startPos = data.startPosition;
			sprite.SetSprite(this.sprite.atlas, data.textureIndex, false);

			// Only tops get their type restored here; for other loaded decorations the type field
			// keeps the prefab's value.
			if(data.decorationTypeName.StartsWith("Top")) {
				HideOriginalTop();

				// The object is renamed to its type name, e.g. "Top3", the same name
				// HideOriginalTop looks up in the scene.
				this.gameObject.name = data.decorationTypeName;
				SetType(data.decorationTypeName);	
			}
		}
		this.gameObject.AddComponent<BoxCollider>();
	}

	public void HideOriginalTop() {
		GameObject o = GameObject.Find(data.decorationTypeName);
		// Where no box of tops stands (the living room), there is nothing to hide.
		if(o != null) o.SetActiveRecursively(false);
	}

	public DecorationData GetData() {
		// The sprite index is saved as textureIndex, and the type as its enum name, which Start
		// and SetType read back.
		return new DecorationData(transform.position, transform.localPosition, startPos, sprite.index, decorationType.ToString());
	}
   
	private void SetType(string type) {
		// Any name other than Top1 to Top6 leaves decorationType unchanged.
		if(type == "Top1") {
			decorationType = DecorationType.Top1;
		} else if(type == "Top2") {
			decorationType = DecorationType.Top2;
		} else if(type == "Top3") {
			decorationType = DecorationType.Top3;
		} else if(type == "Top4") {
			decorationType = DecorationType.Top4;
		} else if(type == "Top5") {
			decorationType = DecorationType.Top5;
		} else if(type == "Top6") {
			decorationType = DecorationType.Top6;
		}
	}

	private void InitSprite() {
		switch(decorationType) {
			case DecorationType.Ball: SetRandomBallSprite(); break;
			case DecorationType.Candle: SetRandomCandleSprite(); break;
			case DecorationType.Classic: SetRandomClassicSprite(); break;
			case DecorationType.Cookie: SetRandomCookieSprite(); break;
			case DecorationType.Glitter: SetRandomGlitterSprite(); break;
			case DecorationType.Special: SetRandomSpecialSprite(); break;
			default: break;
		}
	}

	private void SetRandomBallSprite() {
		// Random.Range with int bounds excludes the maximum, so this picks ball01 to ball08.
		int rndInt = Random.Range(1, 9);
		string spriteName = "ball0" + rndInt;

		int index = sprite.atlas.GetIndexByName(spriteName);
		
		sprite.SetSprite(this.sprite.atlas, index, false);
	}
	
	private void SetRandomCandleSprite() {
		// Picks candle01 or candle02.
		int rndInt = Random.Range(1, 3);
		string spriteName = "candle0" + rndInt;
		
		int index = sprite.atlas.GetIndexByName(spriteName);
		
		sprite.SetSprite(this.sprite.atlas, index, false);
	}
	
	private void SetRandomClassicSprite() {
		// Picks classic1 to classic11.
		int rndInt = Random.Range(1, 12);
		string spriteName = "classic" + rndInt;
		
		int index = sprite.atlas.GetIndexByName(spriteName);
		
		sprite.SetSprite(this.sprite.atlas, index, false);
	}
	
	private void SetRandomCookieSprite() {
		// Picks cookie1 to cookie11.
		int rndInt = Random.Range(1, 12);
		string spriteName = "cookie" + rndInt;
		
		int index = sprite.atlas.GetIndexByName(spriteName);
		
		sprite.SetSprite(this.sprite.atlas, index, false);
	}
	
	private void SetRandomSpecialSprite() {
		// Picks special1 to special14.
		int rndInt = Random.Range(1, 15);
		string spriteName = "special" + rndInt;
		
		int index = sprite.atlas.GetIndexByName(spriteName);
		
		sprite.SetSprite(this.sprite.atlas, index, false);
	}
	
	private void SetRandomGlitterSprite() {
		// Picks glitter01 to glitter04.
		int rndInt = Random.Range(1, 5);
		string spriteName = "glitter0" + rndInt;
		
		int index = sprite.atlas.GetIndexByName(spriteName);
		
		sprite.SetSprite(this.sprite.atlas, index, false);
	}
}
