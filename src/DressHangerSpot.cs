/*
 * Animates a hanger back from a tilt with an overshoot. It rotates to the rest angle plus 10° on z
 * over 1.35 s, then settles to the stored angle over 0.75 s.
 */
using UnityEngine;

public class DressHangerSpot : MonoBehaviour {
	
	private GameObject myGameObject;
	private Transform myTransform;
	private Vector3 originalEulers;
	
	// Use this for initialization
	void Start () {
		myGameObject = gameObject;
		myTransform = transform;
		// Read in Start, so the stored rotation is the hanger's pose before any swing is applied.
		originalEulers = myTransform.rotation.eulerAngles;
	}
	
	public void SwingRotateToOriginalRotation(){
		iTween.RotateTo(myGameObject, iTween.Hash("x",originalEulers.x, "y",originalEulers.y, "z", originalEulers.z+10, "time",1.35f, "easetype", iTween.EaseType.easeOutSine, "onComplete", "SwingRotateEnd"));
	}
	
	private void SwingRotateEnd(){
         iTween.RotateTo(myGameObject, iTween.Hash("x",originalEulers.x, "y",originalEulers.y, "z", originalEulers.z, "time",0.75f, "easetype", iTween.EaseType.easeOutSine));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
