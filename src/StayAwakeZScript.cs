/*
 * Drives one tappable Z above a sleeping figure. It attaches to a free slot under a ZSvikt object,
 * rises until level with that object, then follows the slot and counts its lifetime. Start builds
 * the parent chain that later calls rely on, since the figure holding StayAwakeCharacter is
 * reached as the third ancestor. Reaching the top adds the collider the tap raycasts need and asks
 * the figure to recolour its Zs, and each finished recolour raises sleep progress. Three taps pop
 * the Z.
 */
using UnityEngine;

public class StayAwakeZScript : MonoBehaviour {
	
	private GameObject myGameObject;
	private Transform myTransform;
	
	private Vector3 originalScale;
	
	public float lifetime;
	
	private int lifes = 3;
	
	private Color red;
	private float redMix;
	
	private Color finalColor;
	
	public bool isInTop;
	
	private Transform zSviktPosition;
	
	// Use this for initialization
	void Start () {
		myGameObject = gameObject;
		myTransform = transform;
		// The scale of 6 is stored as the target Scaleup grows toward, and the scale is then set
		// to 3 further down.
		transform.localScale = new Vector3(6f,6f,6f);
		originalScale = transform.localScale;
		
		// Moves under the ZBOX child of the spawning parent and sits one unit lower on z than
		// ZBOX.
		myTransform.parent = myTransform.parent.FindChild("ZBOX");
		Vector3 t = myTransform.parent.position;
		t.z = t.z - 1;
		myTransform.position = t;
		
		// After this the parent chain is slot, then ZSvikt, then the original parent, which the
		// later three-step parent lookups depend on.
		MoveToZSviktPosition();
		
		Scaleup();
		
		// Queue 4000 is Unity's overlay queue, drawn after geometry and transparent objects.
		myGameObject.renderer.material.renderQueue = 4000;
		myTransform.localScale = new Vector3(3f,3f,3f);
		myGameObject.renderer.material.color = new Color(0.2f,0.2f,0.2f);
		
		finalColor = Camera.main.gameObject.GetComponent<StayAwakeMain>().zFinalColor;
		
		DeterminAndPlaySnoreType();
	}
	
	Color CalcColorDeppendingOnSibblings () {
		return Color.red;
	}
	
	void DeterminAndPlaySnoreType () {
		// The integer Random.Range excludes its upper bound, so this yields 0, 1 or 2.
		int typeOfSnore = Random.Range(0, 3);
		// The figure is told apart by a substring of the third ancestor's name; a name matching
		// none of the three falls through to the last branch, where 0 and 2 pick the same clip.
		if(transform.parent.parent.parent.gameObject.name.Contains("Pippi")) {
			if(typeOfSnore == 0) {
				Camera.main.GetComponent<StayAwakeMain>().PlaySound(Guttural.GetGuttural("PIPPI_Gasp_0", false));
			} else if (typeOfSnore == 1) {
				Camera.main.GetComponent<StayAwakeMain>().PlaySound(Guttural.GetGuttural("PIPPI_Gasp_1", false));
			} else {
				Camera.main.GetComponent<StayAwakeMain>().PlaySound(Guttural.GetGuttural("PIPPI_Gasp_2", false));
			}
		} else if (transform.parent.parent.parent.gameObject.name.Contains("Annika")) {
			if(typeOfSnore == 0) {
				Camera.main.GetComponent<StayAwakeMain>().PlaySound(Guttural.GetGuttural("UnlocalizedSounds/Annika/Gasp_0", false));
			} else if (typeOfSnore == 1) {
				Camera.main.GetComponent<StayAwakeMain>().PlaySound(Guttural.GetGuttural("UnlocalizedSounds/Annika/Gasp_1", false));
			} else {
				Camera.main.GetComponent<StayAwakeMain>().PlaySound(Guttural.GetGuttural("UnlocalizedSounds/Annika/Gasp_2", false));
			}
		} else if (transform.parent.parent.parent.gameObject.name.Contains("Tommy")) {
			if(typeOfSnore == 0) {
				Camera.main.GetComponent<StayAwakeMain>().PlaySound(Guttural.GetGuttural("UnlocalizedSounds/Tommy/Gasp_0", false));
			} else if (typeOfSnore == 1) {
				Camera.main.GetComponent<StayAwakeMain>().PlaySound(Guttural.GetGuttural("UnlocalizedSounds/Tommy/Gasp_1", false));
			} else {
				Camera.main.GetComponent<StayAwakeMain>().PlaySound(Guttural.GetGuttural("UnlocalizedSounds/Tommy/Gasp_2", false));
			}
		} else {
			if(typeOfSnore == 0) {
				Camera.main.GetComponent<StayAwakeMain>().PlaySound(Guttural.GetGuttural("UnlocalizedSounds/HerrN/HN3", false));
			} else if (typeOfSnore == 1) {
				Camera.main.GetComponent<StayAwakeMain>().PlaySound(Guttural.GetGuttural("UnlocalizedSounds/HerrN/HN5", false));
			} else {
				Camera.main.GetComponent<StayAwakeMain>().PlaySound(Guttural.GetGuttural("UnlocalizedSounds/HerrN/HN3", false));
			}
		}
	}
	
	void MoveToZSviktPosition () {
		// Takes the first child of ZSvikt that has no children of its own; if every child has
		// children, the Z parents to ZSvikt itself.
		Transform res = myTransform.parent.parent.FindChild("ZSvikt");
		for (int i = 0; i < res.GetChildCount(); i++) {
			if(res.GetChild(i).GetChildCount() == 0) {
				res = res.GetChild(i);
				break;
			}
		}
		myTransform.parent = res;
		zSviktPosition = res;
		myTransform.parent = zSviktPosition;
	}
	
	void CompleteMoveToZSvikt () {
		ReachedTop();
	}
	
	public void ReColor () {
		if(isInTop) {
			red = finalColor;
			ColorChange();
		}
	}
	
	// Scales up and fades away the Z and destroys it after a short time
	public void RemoveWithEase () {
		// The collider goes first so the popping Z can no longer be hit, and unparenting stops the
		// follow in Update and keeps ChangedColor from crediting sleep progress.
		Destroy(myGameObject.GetComponent<Collider>());
		myTransform.parent = null;
		
		// Grows to 1.65 times the current scale over 0.35 s while fading to transparent black;
		// RemoveMeNow runs when the scale tween ends.
		iTween.ScaleTo(myGameObject, iTween.Hash("x", myTransform.localScale.x * 1.65f, "y", myTransform.localScale.y * 1.65f, "z", myTransform.localScale.z * 1.65f, "time", 0.35f,  "easetype", iTween.EaseType.easeInOutSine, "onComplete", "RemoveMeNow"));
		
		iTween.ColorTo(myGameObject, iTween.Hash("r", 0, "g", 0, "b", 0, "a", 0, "time", 0.35f,"easetype", iTween.EaseType.linear));
	}
	
	void RemoveMeNow () {
		Destroy(myGameObject);
	}
	
	void ReachedTop () {
		// The BoxCollider added here is what both HitDetect raycasts can hit once the Z has risen.
		isInTop = true;
		transform.parent.parent.parent.gameObject.GetComponent<StayAwakeCharacter>().CallReColorOnAll();
		BoxCollider thisCollider = myGameObject.AddComponent<BoxCollider>();
		thisCollider.enabled = true;
	}
	
	void ChangedColor () {
		// A Z removed by RemoveWithEase has no parent, so a recolour finishing after the pop adds
		// no progress.
		if(myTransform.parent != null) {
			myTransform.parent.parent.parent.gameObject.GetComponent<StayAwakeCharacter>().IncreaseSleepLevelProgress();
		}
	}
	
	void ColorChange () {
		iTween.ColorTo(myGameObject, iTween.Hash("r", red.r, "g", red.g, "b", red.b, "time", 0.35f,"easetype", iTween.EaseType.linear, "onComplete", "ChangedColor"));
	}
	
	void Scaleup () {
		iTween.ScaleTo(myGameObject, iTween.Hash("x", originalScale.x, "y", originalScale.y, "z", originalScale.z, "time", 2.35f, "easetype", iTween.EaseType.easeInOutSine));
	}

	// Update is called once per frame
	void Update () {
		if(!isInTop) {
			// Heights are compared at one decimal, so the Z counts as on top once its rounded y
			// reaches the rounded y of ZSvikt, the parent's parent.
			if(MATH.RoundToDecimals(myTransform.position.y, 1) < MATH.RoundToDecimals(myTransform.parent.parent.position.y, 1)) {
				// Slerp by a fraction of frame time closes a share of the remaining gap each frame
				// rather than moving at a fixed speed.
				myTransform.position = Vector3.Slerp(myTransform.position, myTransform.parent.position, Time.smoothDeltaTime * 1.5f);
			} else {
				ReachedTop ();
			}
		} else {
			if(myTransform.parent != null) {
				myTransform.position = Vector3.Slerp(myTransform.position, myTransform.parent.position, Time.smoothDeltaTime * 0.5f);
			}
			lifetime += Time.deltaTime;
		}
		// Touch input takes precedence: the mouse is checked only when no finger is down.
		int activeTouches = 0;
		foreach (Touch touch in Input.touches) {
			if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled) {
				activeTouches++;
			}
		}
		if (activeTouches != 0) {
			foreach (Touch touch in Input.touches) {
				// A finger counts as a tap in the frame it lands, not in each frame it rests.
				if (touch.phase == TouchPhase.Began) {
					Vector3 touchPoint = Vector3.zero;
					touchPoint.x = touch.position.x;
					touchPoint.y = touch.position.y;
					HitDetect(touchPoint);
				}
			}
		} else if(Input.GetMouseButtonDown(0)) {
			HitDetect();
		}
	}
	
	void HitDetect () {
		RaycastHit hit;
		if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 1000f)) {
			if (hit.collider.gameObject == myGameObject) {
				
				// Lives start at 3. For example, a lifetime of 4 s is logged as 4 and cut to 3;
				// with 2 lives left the pop plays with 1.4 as its last argument, the next tap
				// plays it with 1.2, and the third tap pops the Z.
				lifes -= 1;
				Camera.main.gameObject.GetComponent<StayAwakeMain>().AddZLifeTimeToHistory (lifetime);
				lifetime *= 0.75f;
				transform.parent.parent.parent.gameObject.GetComponent<StayAwakeCharacter>().IncreaseZClick();
				
				if(lifes == 0) {
					// The final tap darkens the colour by 25% and forces alpha to 1, so the fade
					// in RemoveWithEase starts fully opaque.
					myGameObject.renderer.material.color *= 0.75f;
					Color final = myGameObject.renderer.material.color;
					final.a = 1;
					myGameObject.renderer.material.color = final;
					RemoveWithEase();
					Camera.main.GetComponent<StayAwakeMain>().PlaySound(SFX.GetSFX("UnlocalizedSounds/Effects/Pop_Z"));
				} else {
					if(lifes == 1) {
						Camera.main.GetComponent<StayAwakeMain>().gsp.Play(SFX.GetSFX("UnlocalizedSounds/Effects/Pop_Z"), 1f, 1.2f);
					} else if(lifes == 2) {
						Camera.main.GetComponent<StayAwakeMain>().gsp.Play(SFX.GetSFX("UnlocalizedSounds/Effects/Pop_Z"), 1f, 1.4f);
					} else if(lifes == 3) {
						Camera.main.GetComponent<StayAwakeMain>().gsp.Play(SFX.GetSFX("UnlocalizedSounds/Effects/Pop_Z"), 1f, 1.6f);
					}
					// Each surviving tap darkens the colour by 25%, its alpha kept. For example, 0.2
					// grey becomes 0.15 and then 0.1125.
					Color final = myGameObject.renderer.material.color * 0.75f;
					final.a = myGameObject.renderer.material.color.a;
					myGameObject.renderer.material.color = final;
				}
			}
		}
	}
	
	void HitDetect (Vector3 screenPoint) {
		RaycastHit hit;
		if (Physics.Raycast(Camera.main.ScreenPointToRay(screenPoint), out hit, 1000f)) {
			// Two fingers landing together may both hit; one pop is all a letter takes.
			if (hit.collider.gameObject == myGameObject && lifes > 0) {
				
				lifes -= 1;
				Camera.main.gameObject.GetComponent<StayAwakeMain>().AddZLifeTimeToHistory (lifetime);
				lifetime *= 0.75f;
				transform.parent.parent.parent.gameObject.GetComponent<StayAwakeCharacter>().IncreaseZClick();
				
				if(lifes == 0) {
					myGameObject.renderer.material.color *= 0.75f;
					Color final = myGameObject.renderer.material.color;
					final.a = 1;
					myGameObject.renderer.material.color = final;
					RemoveWithEase();
					Camera.main.GetComponent<StayAwakeMain>().PlaySound(SFX.GetSFX("UnlocalizedSounds/Effects/Pop_Z"));
				} else {
					if(lifes == 1) {
						Camera.main.GetComponent<StayAwakeMain>().gsp.Play(SFX.GetSFX("UnlocalizedSounds/Effects/Pop_Z"), 1f, 1.2f);
					} else if(lifes == 2) {
						Camera.main.GetComponent<StayAwakeMain>().gsp.Play(SFX.GetSFX("UnlocalizedSounds/Effects/Pop_Z"), 1f, 1.4f);
					} else if(lifes == 3) {
						Camera.main.GetComponent<StayAwakeMain>().gsp.Play(SFX.GetSFX("UnlocalizedSounds/Effects/Pop_Z"), 1f, 1.6f);
					}
					Color final = myGameObject.renderer.material.color * 0.75f;
					final.a = myGameObject.renderer.material.color.a;
					myGameObject.renderer.material.color = final;
				}
			}
		}
	}
	
	protected void OnDestroy () {
	}
}
