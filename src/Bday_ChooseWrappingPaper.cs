/*
 * Lets the player pick a wrapping paper by touching one of the paperSamples objects. The hit
 * sample's material is handed to Bday_Present, which copies the sample's texture and colors onto
 * the present's paper, and a sound plays. The touch handler is subscribed in Start and removed
 * again in OnDestroy.
 */
using UnityEngine;

public class Bday_ChooseWrappingPaper : MonoBehaviour {
	
	public GameObject[] paperSamples;
	
	private Bday_Present bdayPresent;

	private AudioClip changePaper;
	
	// Use this for initialization
	void Start () {
		bdayPresent = GameObject.Find("BirthdayPresent").GetComponent<Bday_Present>();	
		changePaper = SFX.GetSFX("UnlocalizedSounds/Effects/Change_gift_wrap");
		
		TouchManager.Instance.BeganTouchEvent += OnTouch;
	}

	
	public void Enable(bool enable) {
		foreach(GameObject paper in paperSamples) {
			paper.SetActiveRecursively(enable);
		}
	}
	
	/// <summary>
	/// Returns after the first sample hit, so one touch event applies at most one paper.
	/// </summary>
	public void OnTouch(GenericTouch[] genericTouches) {
		foreach(GenericTouch touch in genericTouches) {
			if(touch.phase == TouchPhase.Began) {
				GameObject objHit = RaycastMagic.Instance.RaycastScene(touch);
				if(IsWrappingPaper(objHit)) {
					bdayPresent.SetPaperMaterial(objHit.renderer.material);	
					AudioSource.PlayClipAtPoint(changePaper, Vector3.zero);
					return;
				}
			}
		}
	}
	
	public void SetPaperColor(string colorProperty, Color color) {
		foreach(GameObject paper in paperSamples) {
			paper.renderer.material.SetColor(colorProperty, color);	
		}
	}
	
	/// <summary>
	/// Compares by object identity against each sample; a null hit matches none of them.
	/// </summary>
	private bool IsWrappingPaper(GameObject obj) {
		foreach(GameObject paper in paperSamples) {
			if(paper == obj) {
				return true;	
			}	
		}	
		return false;
	}
	
	void OnDestroy() {
		TouchManager.Instance.BeganTouchEvent -= OnTouch;
	}
}
