/*
 * Shows "+localScore", moves to travleToPosition while fading to transparent over 0.7 seconds,
 * then adds localScore to JuggleMain's score and destroys itself, so points count only once the
 * animation finishes.
 */
using UnityEngine;

public class JuggleScoreIndicator : MonoBehaviour {
	
	GameObject myGameObject;
	
	public Vector3 travleToPosition;
	public int localScore;
	
	Color originalColor;
	
	void Start(){
		myGameObject = gameObject;
		originalColor = myGameObject.renderer.material.color;
		
		myGameObject.GetComponent<TextMesh>().text = "+"+localScore;
		
		EaseDownAndDissapear();
	}
	
	void EaseDownAndDissapear(){
		
		iTween.MoveTo(myGameObject, iTween.Hash("x", travleToPosition.x,
												"y", travleToPosition.y,
												"z", travleToPosition.z,
												"time", 0.7f,
												"easetype", iTween.EaseType.easeOutSine,
												"onComplete", "Easedone"));
		
		
		// Keeps the starting colour and animates only alpha to 0.
		iTween.ColorTo(myGameObject, iTween.Hash("r", originalColor.r, "g", originalColor.g, "b", originalColor.b, "a", 0f, "time", 0.7f, "easetype", iTween.EaseType.easeOutSine));
	}
	
	void Easedone(){
		Camera.main.gameObject.GetComponent<JuggleMain>().AddToScore (localScore);
		Destroy(myGameObject);
	}
	
	void Update(){
	
	}
}
