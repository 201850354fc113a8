/*
 * Dresses a character by copying sprite frames from Clothes items onto its own body-part sprites,
 * saves its outfit and up to three accessories in PlayerPrefs under keys prefixed with
 * characterID, and drives the mouth and eye animations for talking and blinking. Awake records the
 * clothing depths and may hide the character; Start waits a frame and, unless the character is
 * hidden or the level is Birthday, restores the saved outfit. A dress excludes both top and
 * bottom, while a top and a bottom can be worn together. In the lite version, clothing sprites and
 * loaded accessories get clipping materials.
 */
using UnityEngine;
using System.Collections;

public class Character : MonoBehaviour {
	public CharacterID characterID;
	public Animation rightArmAnim;
	public Animation leftArmAnim;
	public Animation fullBodyAnim;
	public Animation headAnim;
	public Animation eyesAnim;
	public exSpriteAnimation mouthAnim;

	public exSprite upperBodyClothing;
	public exSprite lowerBodyClothing;
	public exSprite upperRightArmClothing;
	public exSprite upperLeftArmClothing;
	public exSprite lowerRightArmClothing;
	public exSprite lowerLeftArmClothing;


	private Clothes currentDress;
	private Clothes currentTop;
	private Clothes currentBottom;

	/// <summary>
	/// These are the starting z values of the upper and lower clothing sprites. PutOnTop swaps them
	/// so that a top can sit under the bottom.
	/// </summary>
	private float frontZ;
	private float backZ;

	private Lite_ClipClothes clipClothes;
	/// <summary>
	/// This is false when Awake hid the character. The character then skips restoring its clothes,
	/// and PippiCharacter pops it up and down only while this is false.
	/// </summary>
	private bool isActive = true;

	private void Awake() {
		if(Settings.IS_LITE_VERSION) {
			clipClothes = GetComponent<Lite_ClipClothes>();
		}

		if(upperBodyClothing != null)
			frontZ = upperBodyClothing.transform.localPosition.z;
		if(lowerBodyClothing != null)
			backZ = lowerBodyClothing.transform.localPosition.z;


		// In hide-and-seek room levels other than Room2_stairs, every character that IsChild
		// accepts starts hidden, with its collider off.
		if(Application.loadedLevelName.StartsWith("Room") &&  IsChild() && HideSeek_GameManager.instance != null && Application.loadedLevelName != "Room2_stairs") {

			transform.GetChild(0).gameObject.SetActiveRecursively(false);
			if(collider != null)
				collider.enabled = false;
			isActive = false;
		}
	}

	private void Start () {
		StartCoroutine(WaitForSomeFramesThen());
	}

	private IEnumerator WaitForSomeFramesThen() {
		// Clothes are loaded at the end of the first frame rather than in Start itself.
		yield return new WaitForEndOfFrame();
		if(isActive && !Application.loadedLevelName.Equals("Birthday"))
			LoadClothes();
	}

	/// <summary>
	/// Plays the clip on this object's AudioSource, adding one if it is missing. It animates the
	/// mouth for the clip's length and returns that length in seconds so callers can wait for it.
	/// </summary>
	public float Talk(AudioClip audioClip) {
		if(audio == null) {
			gameObject.AddComponent<AudioSource>();
			audio.playOnAwake = false;
		}

		audio.clip = audioClip;
		audio.Play();
		// The coroutine is started by name so that InterruptTalk can stop it with
		// StopCoroutine(string).
		StartCoroutine("TalkRoutine", audioClip.length);
		return audioClip.length;
	}

	public IEnumerator TalkRoutine(float talkForSeconds) {
		mouthAnim.Play("SpeakSprite");
		yield return new WaitForSeconds(talkForSeconds);
		mouthAnim.Stop();
		mouthAnim.Play("Neutral");
	}

	public void InterruptTalk() {
		StopCoroutine("TalkRoutine");
		audio.Stop();
		mouthAnim.Stop();
		mouthAnim.Play("Neutral");
	}

	public void PlayAnimation(AnimateBodyPart bodyPart, string animName) {
		switch(bodyPart) {
			case AnimateBodyPart.LeftArm:
				leftArmAnim.Play(animName);
				break;
			case AnimateBodyPart.RightArm:
				rightArmAnim.Play(animName);
				break;
			case AnimateBodyPart.FullBody:
				fullBodyAnim.Play(animName);
				break;
			case AnimateBodyPart.Head:
				headAnim.Play(animName);
				break;
			case AnimateBodyPart.Eyes:
				eyesAnim.Play(animName);
				break;
		}
	}

	/// <summary>
	/// A Clothes item that is none of the three kinds is ignored.
	/// </summary>
	public void PutOnClothes(Clothes clothes) {
		if(clothes.IsBottom())
			PutOnBottom(clothes);
		else if (clothes.IsTop())
			PutOnTop(clothes);
		else if (clothes.IsDress())
			PutOnDress(clothes);
	}

	public void TakeOffDressOrTop() {
		HideDressOrTop();
		currentTop = null;
		currentDress = null;
	}
	public void TakeOffBottom() {
		lowerBodyClothing.renderer.enabled = false;
		currentBottom = null;
	}
	public void TakeOffAllClothes() {
		HideDressOrTop();
		lowerBodyClothing.renderer.enabled = false;
		currentBottom = null;
		currentTop = null;
		currentDress = null;
	}


	/// <summary>
	/// A bottom replaces a dress but keeps any top.
	/// </summary>
	private void PutOnBottom(Clothes clothes) {

		if(currentDress != null) {
			HideDressOrTop();
			currentDress = null;
		}

		currentBottom = clothes;
		exSprite[] sprites = clothes.GetClothesSprites();

		// A bottom uses only its first sprite.
		ChangeSpriteTexture(lowerBodyClothing, sprites[0]);
		if(clipClothes != null) {
			lowerBodyClothing.renderer.material = clipClothes.clothesClippingMaterial;
		}
		lowerBodyClothing.renderer.enabled = true;
	}
	/// <summary>
	/// When a dress or top is already worn, all of its sprites are hidden first, so a short-sleeve
	/// top after a long-sleeve one leaves the forearms bare. Sprites 1 and 2 are shown for short
	/// and long sleeves, and sprites 3 and 4 for long sleeves only.
	/// </summary>
	private void PutOnTop(Clothes clothes) {
		if(currentDress != null) {
			HideDressOrTop();
			currentDress = null;
		} else if (currentTop != null) {
			HideDressOrTop();
			currentTop = null;
		}
		currentTop = clothes;
		exSprite[] sprites = clothes.GetClothesSprites();

		ChangeSpriteTexture(upperBodyClothing, sprites[0]);
		if(clipClothes != null) {
			upperBodyClothing.renderer.material = clipClothes.clothesClippingMaterial;
		}
		upperBodyClothing.renderer.enabled = true;
		if(clothes.IsShortSleeve() || clothes.IsLongSleeve()) {
			ChangeSpriteTexture(upperLeftArmClothing, sprites[1]);
			ChangeSpriteTexture(upperRightArmClothing, sprites[2]);
			if(clipClothes != null) {
				upperLeftArmClothing.renderer.material = clipClothes.clothesClippingMaterial;
				upperRightArmClothing.renderer.material = clipClothes.clothesClippingMaterial;
			}
			upperLeftArmClothing.renderer.enabled = true;
			upperRightArmClothing.renderer.enabled = true;
		}
		if(clothes.IsLongSleeve()) {
			ChangeSpriteTexture(lowerLeftArmClothing, sprites[3]);
			ChangeSpriteTexture(lowerRightArmClothing, sprites[4]);
			if(clipClothes != null) {
				lowerLeftArmClothing.renderer.material = clipClothes.clothesClippingMaterial;
				lowerRightArmClothing.renderer.material = clipClothes.clothesClippingMaterial;
			}
			lowerLeftArmClothing.renderer.enabled = true;
			lowerRightArmClothing.renderer.enabled = true;
		}
		// Example: with frontZ 1 and backZ 2, placeUnderBottom puts the top at z 2 and the bottom
		// at z 1, swapping their draw depths; otherwise both return to their starting depths.
		if(clothes.placeUnderBottom) {
			upperBodyClothing.transform.localPosition = new Vector3(upperBodyClothing.transform.localPosition.x, upperBodyClothing.transform.localPosition.y, backZ);
			lowerBodyClothing.transform.localPosition = new Vector3(lowerBodyClothing.transform.localPosition.x, lowerBodyClothing.transform.localPosition.y, frontZ);
		} else {
			upperBodyClothing.transform.localPosition = new Vector3(upperBodyClothing.transform.localPosition.x, upperBodyClothing.transform.localPosition.y, frontZ);
			lowerBodyClothing.transform.localPosition = new Vector3(lowerBodyClothing.transform.localPosition.x, lowerBodyClothing.transform.localPosition.y, backZ);
		}
	}

	/// <summary>
	/// A dress removes any top, dress and bottom. Unlike PutOnTop, it leaves the z depths as the
	/// last top set them.
	/// </summary>
	private void PutOnDress(Clothes clothes) {
		if(currentTop != null || currentDress != null) {
			HideDressOrTop();
			currentTop = null;
			currentDress = null;
		}

		if(currentBottom != null) {
			lowerBodyClothing.renderer.enabled = false;
			currentBottom = null;
		}

		currentDress = clothes;
		exSprite[] sprites = clothes.GetClothesSprites();

		ChangeSpriteTexture(upperBodyClothing, sprites[0]);
		if(clipClothes != null) {
			upperBodyClothing.renderer.material = clipClothes.clothesClippingMaterial;
		}
		upperBodyClothing.renderer.enabled = true;

		if(clothes.IsShortSleeve() || clothes.IsLongSleeve()) {
			ChangeSpriteTexture(upperLeftArmClothing, sprites[1]);
			ChangeSpriteTexture(upperRightArmClothing, sprites[2]);
			if(clipClothes != null) {
				upperLeftArmClothing.renderer.material = clipClothes.clothesClippingMaterial;
				upperRightArmClothing.renderer.material = clipClothes.clothesClippingMaterial;
			}
			upperLeftArmClothing.renderer.enabled = true;
			upperRightArmClothing.renderer.enabled = true;
		}
		if(clothes.IsLongSleeve()) {
			ChangeSpriteTexture(lowerLeftArmClothing, sprites[3]);
			ChangeSpriteTexture(lowerRightArmClothing, sprites[4]);
			if(clipClothes != null) {
				lowerLeftArmClothing.renderer.material = clipClothes.clothesClippingMaterial;
				lowerRightArmClothing.renderer.material = clipClothes.clothesClippingMaterial;
			}
			lowerLeftArmClothing.renderer.enabled = true;
			lowerRightArmClothing.renderer.enabled = true;
		}
	}
	
	/// <summary>
	/// The atlas frame is copied only when the source sprite uses an atlas; the tint is always
	/// copied.
	/// </summary>
	private void ChangeSpriteTexture(exSprite setSprite, exSprite getSprite) {
		if(getSprite.useAtlas)
			setSprite.SetSprite(getSprite.atlas, getSprite.index, false);
		setSprite.color = getSprite.color;
	}

	/// <summary>
	/// Hides the upper-body sprite and all four sleeve sprites but leaves the bottom shown.
	/// </summary>
	private void HideDressOrTop() {
		upperLeftArmClothing.renderer.enabled = false;
		upperRightArmClothing.renderer.enabled = false;
		lowerLeftArmClothing.renderer.enabled = false;
		lowerRightArmClothing.renderer.enabled = false;
		upperBodyClothing.renderer.enabled = false;
	}

	/// <summary>
	/// Stores the first three DressAssesories found under this object as
	/// "&lt;characterID&gt;_Assesorie1" to "_Assesorie3". Each value joins the object name, parent
	/// name, local position, local scale and world euler rotation with '_', writing vectors to
	/// three decimals. Unused slots get "empty_empty_empty".
	/// </summary>
	public void SaveAccessories() {
		DressAssesories[] tempAssesories = new DressAssesories[3];
		DressAssesories[] foundAssesories = gameObject.GetComponentsInChildren<DressAssesories>();

		for(int i = 0; i < foundAssesories.Length; i++) {
			if(i < 3)
				tempAssesories[i] = foundAssesories[i];
		}

		if(tempAssesories != null) {
			if(tempAssesories.Length > 0) {
				for(int i = 0; i < 3; i++) {
					DressAssesories da = tempAssesories[i];
					if(da != null) {

						string key = characterID.ToString() + "_Assesorie" + (i + 1);
						string daValue = "" + da.gameObject.name + "_" + da.transform.parent.gameObject.name + "_" + da.transform.localPosition.ToString("F3") + "_" + da.transform.localScale.ToString("F3") + "_" + da.transform.rotation.eulerAngles.ToString("F3"); 
						PlayerPrefs.SetString(key, daValue);
					} else {
						string key = characterID.ToString() + "_Assesorie" + (i + 1);
						string daValue = "empty_empty_empty"; 
						PlayerPrefs.SetString(key, daValue);
					}
				}
			}
		}
	}

	/// <summary>
	/// Waits for three frame ends, then rebuilds each saved accessory, skipping values that are
	/// empty or contain "empty". The Dress level reuses the scene object with the saved name; other
	/// levels load a prefab of that name from Resources and instantiate it.
	/// </summary>
	private IEnumerator LoadAfterFrame() {
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();

		for(int i = 0 ; i < 3 ; i++) {
			string daString = "empty";
			if(PlayerPrefs.GetString(characterID.ToString() + "_Assesorie" + (i + 1)) != null)
				daString = PlayerPrefs.GetString(characterID.ToString() + "_Assesorie" + (i + 1));

			if(!daString.Contains("empty") && !daString.Equals(string.Empty)) {
				string[] strings = daString.Split("_".ToCharArray());

				string assesorieName = strings[0];
				string assesorieParentName = strings[1];

				
				GameObject assesorie;
				if(Application.loadedLevelName.Equals("Dress")) {
					assesorie = GameObject.Find(assesorieName);
				} else {
					assesorie = Resources.Load("ClothesPrefabs/AssesoriesPrefabs/" + assesorieName) as GameObject;
					assesorie = Instantiate(assesorie) as GameObject;
					if(clipClothes != null) {
						assesorie.renderer.material = clipClothes.accessoriesClippingMaterial;
					}
				}


				// The parent is the first child exSprite whose name matches the saved parent name;
				// if none matches, this object is used.
				exSprite[] eSprites = this.gameObject.GetComponentsInChildren<exSprite>();
				GameObject assesorieParent = this.gameObject;
				foreach(exSprite eSprite in eSprites) {
					if(eSprite.gameObject.name.Equals(assesorieParentName)) {
						assesorieParent = eSprite.gameObject;
						break;
					}
				}
				Vector3 aPos = parseStringVectorToFloat(strings[2]);
				Vector3 aScale = parseStringVectorToFloat(strings[3]);
				Vector3 aRota = parseStringVectorToFloat(strings[4]);

				assesorie.transform.parent = assesorieParent.transform;
				assesorie.transform.localPosition = aPos;
				assesorie.transform.localScale = aScale;
				// Rotation was saved in world space, so it is restored as a world rotation rather
				// than a local one.
				assesorie.transform.rotation = Quaternion.Euler(aRota);

				if(Application.loadedLevelName.Equals("Dress")) {
					// Seeds the DressAssesories state with the restored pose so that it starts
					// from where it was saved.
					DressAssesories da = assesorie.GetComponent<DressAssesories>();
					if(da == null)
						da = assesorie.AddComponent<DressAssesories>();

					da.transform.localPosition = aPos;
					da.latePosition = da.transform.position;
					da.lastRotation = Quaternion.Euler(aRota);

					StartCoroutine(WaitForEndOf5FramesThenSetItUp(assesorie, aPos, aRota));
				}
			}
		}
	}

	private IEnumerator WaitForEndOf5FramesThenSetItUp(GameObject assesorie, Vector3 aPos, Vector3 aRota) {
		yield return new WaitForEndOfFrame();
	}




	public void LoadAccessories() {
		StartCoroutine(LoadAfterFrame());
	}

	private IEnumerator Wait2FramesThenAdd() {
		yield return new WaitForEndOfFrame();
	
	}

	/// <summary>
	/// Parses "(x, y, z)" as produced by Vector3.ToString, with "." as the decimal point in any culture.
	/// </summary>
	private Vector3 parseStringVectorToFloat(string sv) {
		Vector3 v = Vector3.zero;
		string tempString = sv;
 
		tempString = tempString.Trim("()".ToCharArray());
 
		// Example: "(1.500, -2.000, 0.000)" trims to "1.500, -2.000, 0.000" and splits on commas;
		// float.Parse accepts the leading spaces.
		v.x = float.Parse(tempString.Split(",".ToCharArray())[0], System.Globalization.CultureInfo.InvariantCulture);
		v.y = float.Parse(tempString.Split(",".ToCharArray())[1], System.Globalization.CultureInfo.InvariantCulture);
		v.z = float.Parse(tempString.Split(",".ToCharArray())[2], System.Globalization.CultureInfo.InvariantCulture);
 
		return v;
	}

	/// <summary>
	/// Saves the accessories, then the gameObject names of the current dress, top and bottom under
	/// "&lt;characterID&gt;_Dress", "_Top" and "_Bottom". An empty string marks that nothing is
	/// worn in that slot.
	/// </summary>
	public void SaveClothes() {
		SaveAccessories();
		SaveClothingItem(currentDress, "_Dress");
		SaveClothingItem(currentTop, "_Top");
		SaveClothingItem(currentBottom, "_Bottom");
	}
	private void SaveClothingItem(Clothes clothes, string key) {
		key = characterID.ToString() + key;

		string name = string.Empty;
		if(clothes != null) {
			name = clothes.gameObject.name;
		}
		PlayerPrefs.SetString(key, name);		
	}

	/// <summary>
	/// A saved dress is worn alone; otherwise the bottom goes on, then the top. Because currentTop
	/// is set before PutOnTop runs, PutOnTop hides the old top sprites first.
	/// </summary>
	public void LoadClothes() 	{
		LoadAccessories();
		currentDress = LoadClothingItem(PlayerPrefs.GetString(characterID.ToString() + "_Dress"));		
		currentTop = LoadClothingItem(PlayerPrefs.GetString(characterID.ToString() + "_Top"));		
		currentBottom = LoadClothingItem(PlayerPrefs.GetString(characterID.ToString() + "_Bottom"));

		if(currentDress != null) {
			PutOnDress(currentDress);
		} else {
			if(currentBottom != null)
				PutOnBottom(currentBottom);
			if(currentTop != null)
				PutOnTop(currentTop);
		}
	}

	private Clothes LoadClothingItem(string name) {
		if(name != string.Empty) {
			// Loads "ClothesPrefabs/<name>" from Resources and returns the prefab's own Clothes
			// component, not an instance.
			GameObject prefab = Resources.Load("ClothesPrefabs/" + name) as GameObject;
			return prefab.GetComponent<Clothes>();
		}
		return null;
	}

	/// <summary>
	/// Runs forever once a caller starts it. It blinks once or twice, since the integer
	/// Random.Range excludes 3, with each blink 0.2 s closed and 0.1 s open, then pauses for 1 to 3
	/// s.
	/// </summary>
	public IEnumerator IdleRoutine() {
		while(true) {
			int nrofBlinks = Random.Range(1, 3);
			for (int i = 0; i < nrofBlinks; i++) {
				eyesAnim.Play("Blink");
				yield return new WaitForSeconds(0.2f);
				eyesAnim.Play("Neutral");
				yield return new WaitForSeconds(0.1f);
			}
			float waitTime = Random.Range(1.0f, 3.0f);
			yield return new WaitForSeconds(waitTime);
		}
	}

	public bool IsCharacter(CharacterID id) {
		if(id == characterID) {
			return true;
		}
		return false;
	}
	/// <summary>
	/// Only HerrNilsson and LillaGubben count as not children.
	/// </summary>
	public bool IsChild() {
		if(characterID == CharacterID.HerrNilsson || characterID == CharacterID.LillaGubben) {
			return false;
		}
		return true;
	}
	public bool IsActive() {
		return isActive;
	}
	public void SetActive(bool active) {
		isActive = active;
	}
}
