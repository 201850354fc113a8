/*
 * Keeps the list of bow sprites and remembers which one a touch last began on, so SetBowColor
 * recolors that bow. It also plays the attach and detach sounds for Bday_Bow and shows or hides
 * all child objects. instance is set in Start and cleared in OnDestroy, so it is null before Start
 * runs.
 */
using UnityEngine;

public class Bday_Bows : MonoBehaviour {

	public static Bday_Bows instance = null;
	
	public exSprite[] bows;
	
	/// <summary>
	/// Stays -1 until a listed bow is touched, and until then SetBowColor does nothing. After that
	/// it keeps the last bow touched.
	/// </summary>
	int currentBow = -1;
	
	static AudioClip attachBow;
	static AudioClip detachBow;
	
	// Use this for initialization
	void Start () {
		instance = this;
		TouchManager.Instance.BeganTouchEvent += new TouchManager.BeganTouchEventHandler(OnTouch);
		
		// The clips are static, so every Bday_Bows shares them, and each Start reloads them.
		attachBow = (AudioClip) Resources.Load("UnlocalizedSounds/Effects/Rosett_on");
		detachBow = (AudioClip) Resources.Load("UnlocalizedSounds/Effects/Rosett_off");
	}
	
	public void OnTouch(GenericTouch[] genericTouches) {
					
		foreach(GenericTouch genericTouch in genericTouches) {
			
			if (genericTouch.phase == TouchPhase.Began) {
			
				GameObject hitObject = RaycastMagic.Instance.RaycastScene(genericTouch);
				
				int index = IsBow(hitObject);
				if (index >= 0) {
					currentBow = index;
				}
			} 
		}		
	}
	
	public void PlayBowEffect(bool on) {
		if (on) {
			AudioSource.PlayClipAtPoint(attachBow, Vector3.zero);
		} else {
			AudioSource.PlayClipAtPoint(detachBow, Vector3.zero);
		}
	}
	
	public void SetBowColor(Color newColor) {
		if (currentBow >= 0) {
			bows[currentBow].color = newColor;
		}
	}
	
	public void Show(bool show) {

		// Show acts on this object's child transforms, not on the bows array.
		for(int i = 0; i < transform.childCount; i++) {
			Transform bow = transform.GetChild(i);
			
			bow.gameObject.active = show;
		}
	}
	
	private int IsBow(GameObject obj) {
		for (int i = 0; i < bows.Length; i++) {
			if (bows[i].gameObject == obj) {
				return i;
			}
		}
		return -1;
	}
	
	public void OnDestroy() {
		instance = null;
		TouchManager.Instance.BeganTouchEvent -= new TouchManager.BeganTouchEventHandler(OnTouch);
	}
}
