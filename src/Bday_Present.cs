/*
 * Holds the present being built: the toy sprite, the flat paper, two in-between wrap frames and
 * one wrapped model per toy. Selection calls from the other Bday scripts set the toy and the paper
 * and, on the first call of each, unlock the next mode button. Bday_GameControl then drives
 * wrapping, unwrapping, bows and the outro positions. The wrapping and closing flags keep the wrap
 * and unwrap coroutines from running together.
 */
using UnityEngine;
using System.Collections;

public class Bday_Present : MonoBehaviour {
	
	public exSprite toySprite;
	public GameObject[] papers; //0: pappers, 1:closing, 2: closed
	public GameObject[] wrappedPresents;
	
	private int wrappingIndex = 0;
	private bool wrapping = false;
	private bool closing = false; // the running routine is the wrap, not the unwrap
	private bool spriteSet = false;
	private bool paperSet = false;
	
	private Bday_GameControl gameControl;
	private Bday_Bow currentBow;
	
	private float wrapStep = 0.1f;
	
	private Vector3 finalPos = new Vector3(3f, -129f, 0f);
	private Vector3 orgPos;
	private bool allowPickup = false;
	private bool pickedUp = false;
	private bool delivered = false;
	
	private Vector3 lastTouchPos;
	
	private AudioClip paperWrap;
	private AudioClip paperUnwrap;
	
	// Use this for initialization
	void Start () {
		orgPos = transform.position;
		gameControl = GameObject.Find("ModeButtons").GetComponent<Bday_GameControl>();
		paperWrap = SFX.GetSFX("UnlocalizedSounds/Effects/Wrap_present");
		paperUnwrap = SFX.GetSFX("UnlocalizedSounds/Effects/Undo_wrapping");
	}
	
	public int presentIndex = 0;
	
	/// <summary>
	/// spriteNr picks the atlas sprite by name, e.g. 3 gives "Present3" and wrapped model 1; a
	/// negative atlas index leaves both sprite and wrapped model unchanged. index is stored
	/// separately as presentIndex for sounds and reactions.
	/// </summary>
	public void SetToySprite(int spriteNr, int index) {
		presentIndex = index;
		string textureName = "Present" + spriteNr;
		int texIndex = toySprite.atlas.GetIndexByName(textureName);
		if(texIndex >= 0) {
			toySprite.SetSprite(toySprite.atlas, texIndex, false);
			SetWrappingIndex(spriteNr);
		}
		// Only the first pick reveals the toy and unlocks the paper button.
		if(!spriteSet) {
			toySprite.renderer.enabled = true;
			spriteSet = true;
			gameControl.ShowStateButton(2, true);
		}

		iTween.PunchScale(toySprite.gameObject, new Vector3(0.2f, 0.2f, 0f), 0.3f);
	}
	
	public void ShowToy(bool show) {
		toySprite.gameObject.active = show;
		// Before any toy is picked the object is active but its renderer stays off, so nothing is
		// drawn.
		if(show && !spriteSet) {
			toySprite.renderer.enabled = false;
		}
	}
	
	public void AddBow(Bday_Bow newBow) {
		gameControl.UnlockLastState(true);
	}
	
	public void SetPaperMaterial(Material newMat) {
	    // Writes into the shared material, so every renderer using it changes too; only the
	    // texture and the _Color1 and _Color3 values are copied from the sample.
	    papers[0].renderer.sharedMaterial.mainTexture = newMat.mainTexture;
		papers[0].renderer.sharedMaterial.SetColor("_Color1", newMat.GetColor("_Color1"));
		papers[0].renderer.sharedMaterial.SetColor("_Color3", newMat.GetColor("_Color3"));
		// The first paper choice makes the paper visible and unlocks the bow button.
		if(!paperSet) {
			paperSet = true;
			ShowWrappingPaper(true);
			gameControl.ShowStateButton(3, true);
		}
	}	
	
	public void SetPaperColor(string colorProperty, Color newColor) {
		papers[0].renderer.sharedMaterial.SetColor(colorProperty, newColor);
	}
	
	public void ShowWrappingPaper(bool show) {
		// Does nothing until a paper has been chosen; the two wrap frames are always hidden here.
		if(paperSet) {
			papers[0].SetActiveRecursively(show);
			papers[1].SetActiveRecursively(false);
			papers[2].SetActiveRecursively(false);
		}
	}
	
	public void Wrap() {
		if(!wrapping)
			StartCoroutine("WrapRoutine");
	}
	
	/// <summary>
	/// Steps papers[0] through 1 and 2 to the wrapped model, wrapStep seconds per frame (0.2 s in
	/// total). The wrapping flag makes Wrap ignore calls while it runs; Unwrap stops it and unwraps.
	/// </summary>
	IEnumerator WrapRoutine() {
		AudioSource.PlayClipAtPoint(paperWrap, Vector3.zero);
		wrapping = true;
		closing = true;
		ShowToy(true);
		papers[0].SetActiveRecursively(false);
		papers[1].SetActiveRecursively(true);
		yield return new WaitForSeconds(wrapStep);
		papers[1].SetActiveRecursively(false);
		papers[2].SetActiveRecursively(true);
		yield return new WaitForSeconds(wrapStep);
		papers[2].SetActiveRecursively(false);
		ShowWrappedPresent(true);
		ShowToy(false);
		wrapping = false;
		closing = false;
	}
	
	public void Unwrap() {
		// A running wrap is stopped so an unwrap can start at once; a running unwrap is left alone
		// and the call is ignored.
		if(closing) {
			StopCoroutine("WrapRoutine");
			wrapping = closing = false;
		}
		if(!wrapping)
			StartCoroutine(UnwrapRoutine());
	}
	
	IEnumerator UnwrapRoutine() {
		AudioSource.PlayClipAtPoint(paperUnwrap, Vector3.zero);
		wrapping = true;
		ShowToy(true);
		ShowWrappedPresent(false);
		papers[2].SetActiveRecursively(true);
		yield return new WaitForSeconds(wrapStep);
		papers[2].SetActiveRecursively(false);
		papers[1].SetActiveRecursively(true);
		yield return new WaitForSeconds(wrapStep);
		papers[1].SetActiveRecursively(false);
		papers[0].SetActiveRecursively(true);
		wrapping = false;
	}
	
	IEnumerator WrapTestRoutine() {
		while(true) {
			StartCoroutine(WrapRoutine());	
			yield return new WaitForSeconds(1f);
			StartCoroutine(UnwrapRoutine());
			yield return new WaitForSeconds(1f);
		}
	}
	
	public void ShowWrappedPresent(bool show) {
		// Uses the current wrappingIndex, so it shows or hides the model for the toy set last.
		wrappedPresents[wrappingIndex].SetActiveRecursively(show);
	}
	
	private void SetWrappingIndex(int spriteNr) {
		switch(spriteNr) {
			// spriteNr 2, or any number outside 1 to 6, leaves the index as it was.
			case 1: wrappingIndex = 0; break;
			case 3: wrappingIndex = 1; break;
			case 4: wrappingIndex = 2; break;
			case 5: wrappingIndex = 3; break;
			case 6: wrappingIndex = 4; break;
		}
	}
	
	public void MoveToFinalPosition() {
		transform.position = finalPos;
		// The outro shows the present at half size; MoveToOriginalPosition restores full scale and
		// the start position saved in Start.
		transform.localScale = new Vector3(0.5f, 0.5f, 1f);
		allowPickup = true;
	}
	
	public void MoveToOriginalPosition() {
		transform.position = orgPos;
		transform.localScale = Vector3.one;
		allowPickup = false;
	}
	
	public bool IsPresent(GameObject obj) {
		// Only the wrapped models count, so touches on the toy or the flat paper do not.
		foreach(GameObject present in wrappedPresents) {
			if(obj == present)
				return true;	
		}
		return false;
	}
	
	private void Move(Vector3 toPos) {
		Vector3 fromPos = Camera.main.ScreenToWorldPoint(lastTouchPos);
		lastTouchPos = toPos;
		toPos = Camera.main.ScreenToWorldPoint(toPos);
		
		Vector3 moveVector = toPos - fromPos;
		transform.Translate(moveVector);
	}
	
	void OnTriggerEnter() {
		print("Present on trigger enter!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
	}
	
	public void RemoveBows() {
		// Bows are found as children of the present, so only bows attached to it fall off.
		Bday_Bow[] bows = gameObject.GetComponentsInChildren<Bday_Bow>();
		foreach(Bday_Bow bow in bows) {
			bow.FallOff();
		}
	}
	
	public void EnableBows(bool enable, bool show) {
		Bday_Bow[] bows = gameObject.GetComponentsInChildren<Bday_Bow>();
		foreach(Bday_Bow bow in bows) {
			bow.EnableCollider(enable);
			bow.renderer.enabled = show;
			print(bow.gameObject.name + ": set collider to " + enable);
		}
	}
	
	public void Remove() {
		// Moves the present to y -666 over 0.75 s with an ease-in; it is not deactivated.
		iTween.MoveTo(gameObject, iTween.Hash("y", -666f, "time", 0.75f, "easetype", iTween.EaseType.easeInCubic));
	}
	
	void OnDestroy() {
	}
}
