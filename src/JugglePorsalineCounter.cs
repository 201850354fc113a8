/*
 * Moves a counter display to the top of the screen under the Score object, then slides it sideways
 * into place with iTween. Awake disables every child renderer, places the object at Score's x and
 * the screen's north edge, shifts it 35 down and 3 back in local space, and calls Show. Show
 * enables the renderers again and starts a 1.5 second move to 370 units left of the east edge
 * after a half-second delay.
 */
using UnityEngine;

public class JugglePorsalineCounter : MonoBehaviour {

	Transform myTransform;
	GameObject myGameObject;
	
	void Awake(){
		myTransform = transform;
		myGameObject = gameObject;
		
		Renderer[] rens = myGameObject.GetComponentsInChildren<Renderer>();
		foreach(Renderer r in rens){
			r.enabled = false;	
		}
		
		
		myTransform.position = GameObject.Find ("Score").transform.position;
		myTransform.position = new Vector3(myTransform.position.x, General.GetScrNorthPoint(), myTransform.position.z);
		
		myTransform.Translate(0,-35,3);
		
		
		Show();
		
	}
	
	void Show(){
		Renderer[] rens = myGameObject.GetComponentsInChildren<Renderer>();
		foreach(Renderer r in rens){
			r.enabled = true;	
		}
		
		Vector3 pos = new Vector3(General.GetScrEastPoint()-370, General.GetScrNorthPoint(), transform.position.z);
		
		// Only x changes, because the target y is the current y.
		iTween.MoveTo(myGameObject, iTween.Hash("x", pos.x, "y", myTransform.position.y, "delay", 0.5f, "time", 1.5f, "easetype", iTween.EaseType.easeOutExpo));
	}
	
	void Update(){
	
	}
}
