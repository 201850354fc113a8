/*
 * A crayon palette that slides up from 100 units below its place at Start. When the slide
 * completes it sets up its buttons, and every LateUpdate it follows the camera horizontally. Each
 * child renderer whose name contains Button gets a WallPaintCrayon, and the one whose name
 * contains 4 is selected at the end of the frame. A click on a child whose name contains Crayon
 * passes that object's sprite colour to WallPaintMain as the brush colour, selects it and
 * deselects the rest. While the dragging flag is set, all child box colliders are switched off.
 */
using UnityEngine;
using System.Collections;

public class WallPaintCrayonButtonManager : MonoBehaviour {
	
	private Transform myTransform;
	private GameObject myGameObject;
	private Vector3 originalPosition;
	
	private bool clicklean;
	private ArrayList crayonButtons;
	
	/// <summary>
	/// Public and never set in this class; Update reads it every frame to switch the child
	/// colliders on or off.
	/// </summary>
	public bool isWallPaintScreendragging = false;
	
	private void Start () {
		myGameObject = gameObject;
		myTransform = transform;
		
		originalPosition = myTransform.position;
		
		// Moves 100 units down in local space, so that Appear can tween back up to the original y.
		myTransform.Translate (0, -100, 0);
		
		Appear ();
	}
	
	private void SetupButtons () {
		
		Renderer[] renderers = myGameObject.GetComponentsInChildren<Renderer> ();
		
		crayonButtons = new ArrayList ();
		for (var i=0; i<renderers.Length; i++) {
			Renderer r = renderers[i];
			if (r.gameObject.name.Contains ("Button")) {
				crayonButtons.Add (r.gameObject);
			}
		}
		
		for (var i=0; i<crayonButtons.Count; i++) {
			GameObject g = (GameObject) crayonButtons[i];
			
			g.AddComponent<WallPaintCrayon>();
			
			if (g.name.Contains ("4")) {
				// Selection is put off until the end of the frame instead of running right after
				// AddComponent.
				StartCoroutine(FirstPickCrayonWithThisName (g));
			}
		}
	}
	
	IEnumerator FirstPickCrayonWithThisName (GameObject g) {
		yield return new WaitForEndOfFrame ();
		g.GetComponent<WallPaintCrayon>().Select ();
	}
	
	private void DeSelectAllButThis (GameObject crayon) {
		for (var i=0; i<crayonButtons.Count; i++) {
			GameObject g = (GameObject) crayonButtons[i];
			
			if (g == crayon) {
				g.GetComponent<WallPaintCrayon>().Select ();
			} else {
				g.GetComponent<WallPaintCrayon>().DeSelect ();
			}
		}
	}
	
	private void Appear () {
		// Only y is tweened, while x and z keep their current values. iTween calls Appeared by
		// name on completion, so the buttons get their WallPaintCrayon only after the slide ends.
		iTween.MoveTo (myGameObject, iTween.Hash ("x", myTransform.position.x, "y", originalPosition.y, "z", myTransform.position.z, "time", 1.35f, "easetype", iTween.EaseType.easeOutSine, "onComplete", "Appeared"));
	}
	
	private void Appeared () {
		SetupButtons ();
	}
	
	private void FollowCamera () {
		Vector3 camPos = Camera.main.transform.position;
		// Only the camera's x is copied and the palette's own y and z are kept, so the palette
		// tracks horizontal scrolling between screens.
		camPos.y = myTransform.position.y;
		camPos.z = myTransform.position.z;
		myTransform.position = camPos;
	}
	
	private void TurnColidersTo (bool boolean) {
		BoxCollider[] gs = myGameObject.GetComponentsInChildren<BoxCollider> ();
		
		foreach (BoxCollider g in gs) {
			g.enabled = boolean;
		}
	}
		
	private void Update () {
		
		if (isWallPaintScreendragging) {
			TurnColidersTo (false);
		} else {
			TurnColidersTo (true);
		}
		
		if (Input.GetMouseButton (0)) {
			if (!clicklean) {
				clicklean = true;
				
				RaycastHit hit;
				
				Ray r = Camera.main.ScreenPointToRay(Input.mousePosition);
				if (Physics.Raycast (r, out hit, 1000.0f)) {
					// IsChildOf also returns true for this transform itself, so the palette's own
					// collider passes this test; only a hit whose name contains Crayon acts.
					if (hit.collider.transform.IsChildOf (myTransform)) {
						if (hit.collider.gameObject.name.Contains ("Crayon")) {
							
							Camera.main.gameObject.GetComponent<WallPaintMain>().SetCurrentBrush (hit.collider.gameObject);
							DeSelectAllButThis (hit.collider.gameObject);
						}
					}
				}
			}
		} else {
			if (clicklean) {
				clicklean = false;
			}
		}
	}
	
	private void LateUpdate () {
		// Runs in LateUpdate so the palette is placed after any camera move made during Update.
		FollowCamera ();
	}
}
