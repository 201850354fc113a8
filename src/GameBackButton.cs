/*
 * Places a back button just off the top of the screen, then slides it into the top-left corner
 * with iTween, or into the top-right corner when returning to the logo screen, and repeats the
 * slide whenever the screen size changes. Setup runs one end-of-frame plus half a second after
 * Start. It points the attached Transition at the scene chosen by backTo, subscribes to the touch
 * manager's began-touch event and loads the click sound. A touch that raycasts onto this object
 * plays a punch-scale and the sound and blocks further clicks, which HasBeenClicked reports.
 */
using UnityEngine;
using System.Collections;
public class GameBackButton : MonoBehaviour {

	static AudioClip clickSound;
	bool isEnabled=true;
	
	bool placeLeft=true;
	float _xPos, _yPos;
	
	public bool appear=true;
	
	public GoBackTo backTo = GoBackTo.PreviousLevel;
	Transition transition;

	/// <summary>
	/// Captured when the component is created and compared in LateUpdate to detect a resolution
	/// change.
	/// </summary>
	float screenW = Screen.width;
	float screenH = Screen.height;

	void Start() {
	    float screenXMin = General.GetScrWestPoint(); // lower left
		float screenYMax = General.GetScrNorthPoint() + .5f; // top right
		if(Camera.main.isOrthoGraphic) {
		    // The orthographic start point lies half the 400-unit button width left of the west
		    // edge and 149 units above the top target, so the later tween moves it down and right
		    // into view.
		    transform.position = new Vector3(screenXMin - 200 /* 0.5 width of button (width 400)*/, screenYMax + 149, transform.position.z);
	    } else {
			screenXMin = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, transform.localPosition.z)).x;
			screenYMax = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height , transform.localPosition.z)).y;
			transform.position = new Vector3(screenXMin - collider.bounds.size.x, screenYMax + collider.bounds.size.y, transform.position.z);

		}
		StartCoroutine(DoStartUpSeQueneceAfterNextFrame());

	}

	void StartUpSequenece() {
		// Must run before the placement choice below, because the LogoScreen case clears
		// placeLeft.
		SetUpTransition();
		// touch
		TouchListener listener = Camera.main.GetComponent<TouchListener>();
		if(listener==null) {
			Camera.main.gameObject.AddComponent<TouchListener>();
		}
		TouchManager.Instance.BeganTouchEvent += OnClick;
  	    clickSound=SFX.GetSFX("UnlocalizedSounds/Effects/Knapp_1_Master");

		if(appear) {
		  if(placeLeft) {
		    _xPos = CalcLeft().x;
		    _yPos = CalcLeft().y;
		    ShowLeft(0.5f);
		  } else {
		    _xPos = CalcRight().x;
		    _yPos = CalcRight().y;
		    ShowRight(0.5f);
  		  }
		}
	}

	IEnumerator DoStartUpSeQueneceAfterNextFrame() {
		yield return new WaitForEndOfFrame();
		yield return new WaitForSeconds(.5f);
		StartUpSequenece();
	}

	void LateUpdate() {
	  if(appear) {
    	  if(placeLeft) {
		    // The target is recomputed and the slide replayed only when the screen size differs
		    // from the stored one; the stored size is updated first, so this runs once per change.
		    if((screenW!=Screen.width)||(screenH!=Screen.height))
		    {
			  screenW=Screen.width;
			  screenH=Screen.height;
  		      _xPos = CalcLeft().x;
		      _yPos = CalcLeft().y;
		      ShowLeft(0.5f);
  		    }
  	      }else {
		    if((screenW!=Screen.width)||(screenH!=Screen.height))
		    {
			  screenW=Screen.width;
			  screenH=Screen.height;
  		      _xPos = CalcRight().x;
		      _yPos = CalcRight().y;
		      ShowRight(0.5f);
  		    }
	      }
	  }
	}

	Vector2 CalcLeft() {
	    float screenXMin = General.GetScrWestPoint(); // lower left
		float screenYMax = General.GetScrNorthPoint() + .5f; // top right
		return new Vector2(screenXMin, screenYMax);
	}
	
	Vector2 CalcRight() {
	    float screenXMax = General.GetScrEastPoint() + 1;
		float screenYMax = General.GetScrNorthPoint() + 1;
		return new Vector2(screenXMax, screenYMax);
	}
	
	public bool HasBeenClicked() {
	  return !isEnabled;
	}
	
	public void ShowLeft(float _delay=0.5f) {
	    float screenXMin = General.GetScrWestPoint(); // lower left
		float screenYMax = General.GetScrNorthPoint() + .5f; // top right
		if(Camera.main.isOrthoGraphic) {
	      transform.position = new Vector3(screenXMin - 200 /* 0.5 width of button (width 400)*/, screenYMax + 149, transform.position.z);
		  // The orthographic target is _xPos/_yPos, which the callers fill from CalcLeft, so it
		  // matches the west and north values above.
		  iTween.MoveTo(this.gameObject, iTween.Hash("x", _xPos,"y",_yPos,"delay", 0.5f, "time", 1.5f, "easetype", iTween.EaseType.easeOutExpo));
	    } else {
		    screenXMin = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, transform.localPosition.z)).x;
			screenYMax = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, transform.localPosition.z)).y;
		    transform.position = new Vector3(screenXMin - collider.bounds.size.x, screenYMax + collider.bounds.size.y, transform.position.z);
			iTween.MoveTo(this.gameObject, iTween.Hash("x", screenXMin,"y",screenYMax,"delay", 0.5f, "time", 1.5f, "easetype", iTween.EaseType.easeOutExpo));
		}
	}

	public void ShowRight(float _delay=0.5f) {
		print("show right " + gameObject.name);
	    float screenXMax = General.GetScrEastPoint() + 1;
		float screenYMax = General.GetScrNorthPoint() + 1;
		// Starts 149 units right of and above the target at east edge plus 1 and north edge plus
		// 1, then eases in after 0.5 s over 1.5 s.
		transform.position = new Vector3(screenXMax + 149, screenYMax + 149, transform.position.z);
		iTween.MoveTo(this.gameObject, iTween.Hash("x", screenXMax,"y", screenYMax,"delay", 0.5f, "time", 1.5f, "easetype", iTween.EaseType.easeOutExpo));
	}
	
	void OnClick(GenericTouch[] _genericTouches) {
	  // After the first successful click isEnabled is false, so later touches are ignored.
	  if(isEnabled) TryClicked(_genericTouches);
	}
	void TryClicked(GenericTouch[] _genericTouches) {
      for(int i=0;i<_genericTouches.Length;i++) {
	     if(_genericTouches[i].phase==TouchPhase.Began) {
  	      GameObject touchedObject = RaycastMagic.Instance.RaycastScene(_genericTouches[i]);
          if (gameObject == touchedObject) {
           AnimateClicked();
		   // play click sound
    	   AudioSource.PlayClipAtPoint(clickSound, Vector3.zero);
           break;
		  }
  	     }
	  }
	}
	
	void AnimateClicked() {
	  print("Animate clicked");
	  isEnabled=false;
	  iTween.PunchScale(gameObject, iTween.Hash("amount", new Vector3(-0.5f,-0.5f,-0.5f), "time", 0.5f));
	}

	void SetUpTransition() {
		transition = gameObject.GetComponent<Transition>();
		if(transition == null) print(gameObject.name);
		switch(backTo) {
			case GoBackTo.LogoScreen:
				transition.gotoScene="LogoScreen";
				placeLeft=false;
				break;
			case GoBackTo.PreviousLevel:
				transition.gotoScene=Settings.previousLevel;
				break;
			case GoBackTo.PreviousRoom:
				transition.gotoScene=Settings.GetLastVisitedRoom();
				break;
		}
	}

	void OnDestroy() {
      // Removes the handler added during setup so the shared touch manager no longer calls into
      // this destroyed object.
      TouchManager.Instance.BeganTouchEvent -= OnClick;
	}

}
