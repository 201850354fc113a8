/*
 * Flies a pea to the camera and triggers the outro. Awake records its start position and scale and
 * adds a BoxCollider. LerpToCameraMouth removes the collider, turns on the spin in Update, moves
 * it over 2.35 seconds to the camera's x and z at a fixed height and scales it to 1 over 2.04
 * seconds. On arrival, EatPiller starts KrumelurMain's outro and destroys the pea.
 */
using UnityEngine;

public class KrumelurGiantPea : MonoBehaviour {
	
	Transform myTransform;
	GameObject myGameObject;
	
	Vector3 originalPosition;
	Vector3 originalScale;
	
	bool clicklean = false;
	bool isPicked = false;
	bool rotateToCameraMouth = false;
	
	Vector3 latestPosition;
	
	Vector3 characterPosition;
	string characterName;
	GameObject characterGo;
	
	void Awake(){
		myTransform = transform;
		myGameObject = gameObject;
		
		originalPosition = myTransform.position;
		originalScale = myTransform.localScale;
		
		myGameObject.AddComponent<BoxCollider>();
	}
	
	public void LerpToCameraMouth(){
		rotateToCameraMouth = true;
		
		// Removes the collider so raycasts no longer hit the pea during the flight.
		Destroy(myGameObject.GetComponent<BoxCollider>());
		iTween.MoveTo(myGameObject, iTween.Hash("x", Camera.main.transform.position.x, "y", -186.0411f, "z", Camera.main.transform.position.z, "time", 2.35f, "easetype", iTween.EaseType.easeOutSine, "onComplete", "EatPiller"));
		
		iTween.ScaleTo(myGameObject, iTween.Hash("x", 1, "y", 1, "z", 1, "time", 2.04f, "easetype", iTween.EaseType.linear));
	}
	
	void Update(){
		
	if(rotateToCameraMouth){
		// Spins at 200 degrees per second around z.
		myTransform.Rotate(new Vector3(0,0,Time.smoothDeltaTime*200));
	}
	}
	
	void EatPiller(){
		Camera.main.gameObject.GetComponent<KrumelurMain>().StartOutro();
		Destroy(myGameObject);
	}
}
