/*
 * Base round button that starts hidden and inert and grows into view with AnimateShow. Once
 * enabled, a began touch whose ray hits its collider makes it shrink away and play a click sound.
 * Subclasses can override the click path and lifecycle methods.
 */
using UnityEngine;

public class GeneralRoundButton : MonoBehaviour {
	float originalX;
	float originalY;
	static AudioClip clickSound;
	bool isEnabled=false;
	
	protected virtual void Awake() {
	  // Saved so AnimateShow can grow back to the authored scale after hiding has set it to zero.
	  originalX=transform.localScale.x;
	  originalY=transform.localScale.y;

      TouchListener listener = Camera.main.GetComponent<TouchListener>();
      if(listener==null) {
      	Camera.main.gameObject.AddComponent<TouchListener>();
      }
      TouchManager.Instance.BeganTouchEvent += OnClick;
	  Disable();
  	  clickSound=SFX.GetSFX("UnlocalizedSounds/Effects/Knapp_1_Master");
	}

	protected virtual void Start () {
		if(gameObject.name.Contains("ReplayButton") || gameObject.name.Contains("Dance"))
			Disable();
	}

	protected virtual void OnClick(GenericTouch[] _genericTouches) { 
	  if(isEnabled) TryClicked(_genericTouches);
	}
	
	protected virtual void TryClicked(GenericTouch[] _genericTouches) {
      for(int i=0;i<_genericTouches.Length;i++) {
		if(_genericTouches[i].phase==TouchPhase.Began) {
			// The ray comes from Input.mousePosition, not from the touch's own position, and each
			// began touch repeats the same test.
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit[] hit = Physics.RaycastAll(ray, 1000f);
			for (int j=0; j<hit.Length; j++) {
				if (hit [j].collider.gameObject == gameObject) {
					Clicked();
					return;
				}
			}
		}
  	  }
	}

	
	protected virtual void Clicked() {
		 Debug.Log("clicked "+gameObject.name);
		 AnimateHide();
		 AudioSource.PlayClipAtPoint(clickSound, Vector3.zero);
	}
	

	
	protected void AnimateClicked() {
		iTween.PunchScale(gameObject, iTween.Hash("amount", new Vector3(-0.5f,-0.5f,-0.5f), "time", 0.5f));
	}
	
	public void AnimateShow(float _delay=0, float _duration=2) {
	  Enable();
	  transform.localScale = new Vector3(0,0,transform.localScale.z);
	  iTween.ScaleTo(gameObject, iTween.Hash("x",originalX,"y",originalY,"delay", _delay, "time", _duration, "easetype", iTween.EaseType.easeOutElastic));
	}
	
	public void AnimateHide(float _delay=0, float _duration=0.5f)
	{
		if(isEnabled) {
			// Cleared at once so touches during the shrink are ignored; the renderer stays on
			// until iTween calls Disable on completion.
			isEnabled = false;
	  		iTween.ScaleTo(gameObject, iTween.Hash("x",0,"y",0,"time",_duration,"easetype", iTween.EaseType.easeInBack, "oncomplete", "Disable"));
		}
	}
	
	public void Enable() {
		Debug.Log("g: "+gameObject.name+" was enabled: ");
		isEnabled = true;
	    renderer.enabled = true;
	}
	
	public void Disable() {
		isEnabled = false;
	    renderer.enabled = false;
	}

	public bool IsEnabled()
	{
		return isEnabled;
	}

	protected virtual void OnDestroy() {
      TouchManager.Instance.BeganTouchEvent -= OnClick;
	}
}
