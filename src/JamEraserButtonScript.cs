/*
 * A button that slides into view while the sound system is recording and slides back out when
 * recording stops. A click or tap on it resets the sound system and plays a short
 * shrink-and-restore scale tween. Awake stores the visible position, moves the object down by its
 * own rendered height to hide it, and adds a collider if none exists. Update polls mouse or touch
 * input each frame, then compares the record flag with appear to start the slide and tell the
 * timeline component to show or hide.
 */
using UnityEngine;

public class JamEraserButtonScript : MonoBehaviour 
{	
	
	Transform myTransform;
	GameObject myGameObject;
	Vector3 originalScale;
	Vector3 startPosition;
	Vector3 originalPosition;
	/// <summary>
	/// Latch set on the first frame a press hits this object, so holding the button fires Clicked
	/// only once; it is cleared only in the mouse branch, when there are no touches and no button
	/// is held.
	/// </summary>
	private bool clicklean;
	private JamSoundSystem jss;
	/// <summary>
	/// Tracks whether the button is currently shown, so the slide tween and the timeline call run
	/// only when the record flag changes, not on every frame.
	/// </summary>
	private bool appear;
	
	JamTimeLineComponent timeLineComponent;
	
	private void Awake () 
	{
		
		timeLineComponent = GameObject.Find ("TimeLineComponent").gameObject.GetComponent<JamTimeLineComponent> ();
		
		myTransform = transform;
		myGameObject = gameObject;
		originalScale = myTransform.localScale;
		
		jss = Camera.main.gameObject.GetComponent<JamSoundSystem> ();
		
		// The raycasts in Update can only hit this object through a collider.
		if (gameObject.GetComponent<Collider> () == null) {
			gameObject.AddComponent<BoxCollider> ();
		}
		
		originalPosition = myTransform.position;
		
		startPosition = myTransform.position;
		
		// The object is lowered by its renderer's world-space height, e.g. a sprite 2 units tall
		// at y = 5 starts hidden at y = 3, while originalPosition keeps y = 5 as the shown target.
		startPosition.y -= myGameObject.renderer.bounds.max.y - myGameObject.renderer.bounds.min.y;
		
		myTransform.position = startPosition;
	}
	
	private void Update () 
	{
		
		// With no touches the mouse is polled; with any touches, each touch is raycast instead.
		if (Input.touchCount == 0) {
			if (Input.GetMouseButton (0)) {
				RaycastHit hit;
				
				if (!clicklean) {
					Ray r = Camera.main.ScreenPointToRay(Input.mousePosition);
					if (Physics.Raycast (r, out hit, 1000.0f)) {
						if (hit.collider.gameObject == myGameObject) {
							
							clicklean = true;
							Clicked ();
						}
					}
				}
			} else {
				if (clicklean) {
					clicklean = false;
				}
			}
		} else {
			foreach (Touch t in Input.touches) {
				RaycastHit hit;
				
				if (!clicklean) {
					Ray r = Camera.main.ScreenPointToRay((Vector3) t.position);
					if (Physics.Raycast (r, out hit, 1000.0f)) {
						if (hit.collider.gameObject == myGameObject) {
							clicklean = true;
							Clicked ();
						}
					}
				}
			}
		}
		
		
		if (jss.record) {
			if (!appear) {
				appear = true;
				iTween.MoveTo (myGameObject, iTween.Hash ("x", originalPosition.x, "y", originalPosition.y, "z", originalPosition.z, "time", 0.35f, "easetype", iTween.EaseType.easeOutSine));
				timeLineComponent.Appear (true);
			}
		} else {
			if (appear) {
				appear = false;
				// Slides back to the hidden start position, using the same 0.35 seconds as the
				// slide in.
				iTween.MoveTo (myGameObject, iTween.Hash ("x", startPosition.x, "y", startPosition.y, "z", startPosition.z, "time", 0.35f, "easetype", iTween.EaseType.easeOutSine));
				timeLineComponent.Appear (false);
			}
		}
		
	}
		
	private void Clicked ()
	{
		jss.Reset ();
		ScaleUpAndDown (0.75f);
	}
		
	public void ScaleUpAndDown (float multiple) 
	{
		// Shrinks to the given fraction of the original scale in 0.1 s, e.g. 0.75 turns (2, 2, 1)
		// into (1.5, 1.5, 0.75). iTween then calls ScaleToOriginal by name through onComplete, so
		// that method's name must stay as it is.
		iTween.ScaleTo (myGameObject, iTween.Hash ("x", originalScale.x * multiple, "y", originalScale.y * multiple, "z", originalScale.z * multiple, "time", 0.1f, "easetype", iTween.EaseType.easeOutSine, "onComplete", "ScaleToOriginal"));
	}
		
	public void ScaleToOriginal ()
	{
		iTween.ScaleTo (myGameObject, iTween.Hash ("x", originalScale.x, "y", originalScale.y, "z", originalScale.z, "time", 0.35f, "easetype", iTween.EaseType.easeOutSine));
	}
}
