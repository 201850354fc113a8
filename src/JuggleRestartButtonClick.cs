/*
 * Restarts the game when the mouse is pressed on this button and then released: the button shrinks
 * to 70 percent, grows back, calls JuggleMain.RestartGame and destroys itself.
 */
using UnityEngine;

public class JuggleRestartButtonClick : MonoBehaviour {

	GameObject myGameObject;
	Transform myTransform;

	bool clicklean = false;

	Vector3 originalScale;
	
	void Start(){
		myGameObject = gameObject;
		myTransform = transform;
		originalScale = myTransform.localScale;
	}
	
	void Update(){
		if(Input.GetMouseButton(0)){
			RaycastHit hit;
			if(!clicklean){
				if(Physics.Raycast(Camera.main.ScreenPointToRay (Input.mousePosition), out hit, 1000)){
					if(hit.collider.gameObject == gameObject){
						clicklean = true;
					}
				}
			}
		}else if(clicklean){
			clicklean = false;
			EaseThenRestart();
		}
	}
	
	void EaseThenRestart(){
		// iTween calls onComplete methods by name, so EasePart2 and Easedone must keep those exact
		// names.
		iTween.ScaleTo(myGameObject, iTween.Hash("x", originalScale.x * .7f,
												"y", originalScale.y * .7f,
												"z", originalScale.z * .7f,
												"time", 0.15f,
												"easetype", iTween.EaseType.easeOutSine,
												"onComplete", "EasePart2"));
	}
	
	void EasePart2(){
		iTween.ScaleTo(myGameObject, iTween.Hash("x", originalScale.x,
												"y", originalScale.y,
												"z", originalScale.z,
												"time", 0.35f,
												"easetype", iTween.EaseType.easeOutSine,
												"onComplete", "Easedone"));
	}
	
	void Easedone(){
		Camera.main.gameObject.GetComponent<JuggleMain>().RestartGame();
		Destroy(myGameObject);
	}
}
