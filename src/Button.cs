using UnityEngine;
using System.Collections;

/// <summary>
/// Each button sits under the Instrument and gets its index from SetData, which must run before the
/// first touch or release reaches the Instrument.
/// </summary>
public class Button : MonoBehaviour {

	public Texture[] textures;
	
	// SCRIPT ON EACH BUTTON -> INCLUDES INFO ABOUT BUTTON INDEX
	// RELEASE IS RESPONSIBLE FOR NOTIFYING Instrument script about the release
	
	private int buttonIndex;
	private bool isPushed = false;

	/// <summary>
	/// Holds the fingerIds currently pressing this button, so it is released only once the last of
	/// them lifts.
	/// </summary>
	private ArrayList fingersPushing;

	Instrument instrumentScript;
	SoundManager soundManagerScript;

	// Use this for initialization
	void Start () {
		fingersPushing = new ArrayList();

		GameObject soundManager = GameObject.Find("soundManager");
		soundManagerScript = soundManager.GetComponent<SoundManager>();
	}
	
	// Update is called once per frame
	void Update () {
		int numberOfActiveFingers = 0;

		foreach(Touch touch in Input.touches) {
			// Increment numberOfActiveFingers for each touch that hasn't ended/cancelled
			if(touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled) {
				numberOfActiveFingers += 1;
			}
		}

		// Mouse input is read only when no touch is reported, so the frame a last finger lifts in is
		// still read as touch.
		if(numberOfActiveFingers > 0 || Input.touchCount > 0) {
			foreach(Touch touch in Input.touches) {
				if(touch.phase == TouchPhase.Began) {
					Vector3 _screenPoint = Vector3.zero;
					_screenPoint.x = touch.position.x;
					_screenPoint.y = touch.position.y;

					HitDetectFingers(touch, _screenPoint);
				} else if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
					// Each finger that lifts is removed here, and the button releases once the set
					// is empty.
					if(fingersPushing.Contains(touch.fingerId)) {
						fingersPushing.Remove(touch.fingerId);
					}
				}
			}
	
			if(fingersPushing.Count == 0) {
				if(IsPushed()) {
					// Released button
					ButtonReleased();
				}
			}
		} else { // Old mouse input
			if(Input.GetMouseButtonDown(0)) {
				HitDetectMouse();
			} else if(Input.GetMouseButtonUp(0)) {
				// This runs on any mouse-up, even one made away from this button.
				ButtonReleased();
			}
		}	
	}

	void ButtonReleased() {
		SetPushed(false);
		instrumentScript.buttonReleased();
		soundManagerScript.StopContinuousSound(buttonIndex);
	}

	void HitDetectFingers(Touch touch, Vector3 _screenPoint) {
		Ray ray = Camera.main.ScreenPointToRay(_screenPoint);

		RaycastHit hit;
		if(Physics.Raycast(ray,out hit,1000)) {
			if(hit.collider.gameObject == this.gameObject)
			{
				if(!fingersPushing.Contains(touch.fingerId)) {
					fingersPushing.Add(touch.fingerId);
				}

				HitDetected();
			}
		}
	}

	void HitDetectMouse() { // old version
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				
		RaycastHit hit;
		if(Physics.Raycast(ray,out hit,1000)) {
			if(hit.collider.gameObject == gameObject)
			{
				HitDetected();
			}
		}
	}

	void HitDetected() {
		// A second finger on a pushed button adds no new note or bubble call.
		if(!IsPushed()) {
			SetPushed(true);
			instrumentScript.buttonHit(buttonIndex);

			soundManagerScript.PlayContinuousSound(buttonIndex);
		}
	}

	public void SetPushed(bool _isPushed) {
		isPushed = _isPushed;
		if(isPushed) {
			// set texture 
			renderer.material.mainTexture = textures[buttonIndex + textures.Length/2];
		} else {
			// set texture 
			renderer.material.mainTexture = textures[buttonIndex];
		}
	}

	public bool IsPushed() {
		return isPushed;	
	}

	public void SetData(int _index, Instrument _instrumentScript) {
		buttonIndex = _index;
		instrumentScript = _instrumentScript;
		renderer.material.mainTexture = textures[buttonIndex];
	}

}
