/*
 * A clickable instrument. A click or tap records its clip into the sound system's pattern while
 * recording is on, or just plays the clip otherwise. It then plays its own animation and, if a
 * node is linked, a named animation on that node. Start finds the sound system on the main camera
 * and adds a BoxCollider so raycasts can hit the object. Update also keeps a looping animation
 * going on the object named LillaGHead while recording.
 */
using UnityEngine;

public class JamInstrument : MonoBehaviour 
{
	GameObject myGameObject;
	
	public AudioClip instrument;
	public GameObject animationNode;
	
	private JamSoundSystem jamSoundSystem;
	
	private bool clicklean;
	
	private void Start () 
	{
		myGameObject = gameObject;
		SetupScriptReferences ();
	}
	
	private void SetupScriptReferences () 
	{
		jamSoundSystem = Camera.main.gameObject.GetComponent<JamSoundSystem> ();
		myGameObject.AddComponent<BoxCollider> ();
	}
	
	private void PlaySound () 
	{
		jamSoundSystem.PlaySound (instrument);
	}
	
	private void AddInstrumentToPattern () 
	{
		jamSoundSystem.AddInstrumentToPattern (instrument);
	}
	
	private void Update () 
	{
		
		
		
		// Same press latch as the other buttons: a held mouse press fires once, and clicklean is
		// reset only on mouse release while there are no touches.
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
		
		
		// Restarts the LillaGGunga clip each time it finishes, so it loops for as long as
		// recording stays on.
		if (myGameObject.name.Contains ("LillaGHead")) {
			if (Camera.main.gameObject.GetComponent<JamSoundSystem> ().record) {
				if (!animation.isPlaying) {
					animation.Rewind ();
					animation.Play ("LillaGGunga");
				}
			}
		}
		
	}
	
	private void Clicked ()
	{
		if (jamSoundSystem.record) {
			AddInstrumentToPattern ();
		} else {
			PlaySound ();
		}
		
		PlayInstrumentAnimation ();
	}
	
	public void PlayInstrumentAnimation ()
	{
		animation.Rewind ();
		animation.Play ();
		
		if (animationNode != null) {
			
			// The clip name joins the node's root object name with this object's name, e.g. a root
			// named Band and an instrument named Drum plays BandDrum; string.Empty adds nothing.
			string animationName = animationNode.transform.root.gameObject.name;
			animationName = animationName + string.Empty + myGameObject.name;
			animationNode.GetComponent<Animation> ().Rewind ();
			animationNode.GetComponent<Animation> ().Play (animationName);
			
			// Looks two levels above the animation node for a JamPippiAnimationHandler and, if one
			// is there, passes the node to it.
			if (animationNode.transform.parent.parent.gameObject.GetComponent <JamPippiAnimationHandler> () != null) {
				animationNode.transform.parent.parent.gameObject.GetComponent <JamPippiAnimationHandler> ().RendererLogic (animationNode);
			}
		}
	}
}
