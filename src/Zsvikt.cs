/*
 * Sways an object left and right by 25 units around its starting x, each leg lasting a random 3.35
 * to 4.7 seconds, and gives each direct child a ZsviktPosition.
 */
using UnityEngine;

public class Zsvikt : MonoBehaviour {
	
	private GameObject myGameObject;
	private Transform myTransform;
	private Vector3 originalPosition;
	
	private float swayX = 25f;
	private float swayTime = 2.35f;
	
	// Use this for initialization
	void Start () {
		myTransform = transform;
		myGameObject = gameObject;
		
		Vector3 t = myTransform.position;
		// The 5-unit z shift happens before originalPosition is stored, so the sway centres on the
		// shifted spot.
		t.z = t.z - 5;
		myTransform.position = t;
		
		originalPosition = myTransform.position;
		
		swayTime = Random.Range(3.35f, 4.7f);
		
		SwayLeft();
		for (int i = 0; i < myTransform.GetChildCount(); i++) {
			myTransform.GetChild(i).gameObject.AddComponent<ZsviktPosition>();
		}
	}
	
	void SwayLeft () {
		// SwayLeft and SwayRight restart each other through onComplete, so the loop runs as long
		// as the object exists.
		iTween.MoveTo (myGameObject, iTween.Hash("x", originalPosition.x - swayX, "y", myTransform.position.y, "z", myTransform.position.z, "time", swayTime, "easetype", iTween.EaseType.easeInOutSine, "onComplete", "SwayRight"));
	}
	
	void SwayRight () {
		iTween.MoveTo (myGameObject, iTween.Hash("x", originalPosition.x + swayX, "y", myTransform.position.y, "z", myTransform.position.z, "time", swayTime, "easetype", iTween.EaseType.easeInOutSine, "onComplete", "SwayLeft"));
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
