/*
 * Records an object's starting pose on Awake and switches it between a kinematic state, tweened
 * back home over 0.85 seconds, and a physics-driven state.
 */
using UnityEngine;

public class VisitLooseObject : MonoBehaviour {
	
	private GameObject myGameObject;
	private Transform myTransform;
	private Vector3 originalPosition;
	private Quaternion originalRotation;
	
	void Awake () {
		
		myTransform = transform;
		myGameObject = gameObject;
		
		originalPosition = myTransform.position;
		originalRotation = myTransform.rotation;
		
		// A Rigidbody is required. The object starts kinematic so it stays put until it is made
		// interactive.
		myGameObject.GetComponent<Rigidbody>().isKinematic = true;
	
	}
	
	public void ReturnToOriginalPosition(){
		
		// The object is made kinematic first so physics does not fight the position and rotation
		// tweens.
		myGameObject.GetComponent<Rigidbody>().isKinematic = true;
		
		iTween.MoveTo(myGameObject, iTween.Hash("x", originalPosition.x,"y", originalPosition.y,"z", originalPosition.z, "time", 0.85F, "easetype", iTween.EaseType.easeOutSine));
		iTween.RotateTo(myGameObject, iTween.Hash("x", originalRotation.eulerAngles.x,"y", originalRotation.eulerAngles.y,"z", originalRotation.eulerAngles.z, "time", 0.85F, "easetype", iTween.EaseType.easeOutSine));
	
	}
	
	public void SetToInteractive(){
	
		myGameObject.GetComponent<Rigidbody>().isKinematic = false;
	
	}
	
	void Update () {
	
	}
}
