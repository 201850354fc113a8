/*
 * Lifts the crayon 30 units above its starting height on Select and returns it on DeSelect, each
 * with a 0.35-second iTween that keeps the current x and z.
 */
using UnityEngine;

public class WallPaintCrayon : MonoBehaviour {
	
	GameObject myGameObject;
	Transform myTransform;
	Vector3 originalPosition;
	void Start () {
	
		myGameObject = gameObject;
		myTransform = transform;
		originalPosition = myTransform.position;
		// The added collider gives the crayon a volume that raycasts can hit.
		myGameObject.AddComponent<BoxCollider>();
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	public void Select(){
		// The height is relative to the position recorded in Start, so repeated Select calls do
		// not stack.
		iTween.MoveTo(myGameObject, iTween.Hash("x", myTransform.position.x, "y", originalPosition.y+30, "z", myTransform.position.z, "time", 0.35f, "easetype", iTween.EaseType.easeOutSine));
	}
	
	public void DeSelect(){
		iTween.MoveTo(myGameObject, iTween.Hash("x", myTransform.position.x, "y", originalPosition.y, "z", myTransform.position.z, "time", 0.35f, "easetype", iTween.EaseType.easeOutSine));
	}
	
}
