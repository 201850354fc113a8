/*
 * Moves one snore letter along a chain of hidden path nodes and destroys it at the end. Start
 * places it at the node container, shrinks it to 30% and tweens it back to full size, then
 * FollowPath hops every 0.15 s to the node whose name contains the current index, each tween's
 * completion calling FollowPath again.
 */
using UnityEngine;

public class Znark : MonoBehaviour {
	
	private GameObject myGameObject;
	private Transform myTransform;
	
	private Vector3 originalPosition;
	private Vector3 originalScale;
	
	private Transform nodes;
	private Transform currentNode;
	private int currentIndex;
	
	// Use this for initialization
	void Start () {
		myGameObject = gameObject;
		myTransform = transform;
		
		SetupInitialPosition();
		SetupMaterial();
		
		nodes = myTransform.parent;
		
		FollowPath();
		
		iTween.ScaleTo(myGameObject, iTween.Hash("x", originalScale.x, "y", originalScale.y, "z", originalScale.z, "time", 1.35f, "easetype", iTween.EaseType.easeOutSine));
	}
	
	void SetupMaterial () {
		this.gameObject.renderer.material.color = Color.black;
	}
	
	void SetupInitialPosition () {
		myTransform.position = myTransform.parent.position;
		originalPosition = myTransform.position;
		originalScale = myTransform.localScale;
		myTransform.localScale *= 0.3f;
		myGameObject.renderer.material.renderQueue = 4000;
	}
	
	void FloatToTop () {
		iTween.MoveTo (myGameObject, iTween.Hash("x", myTransform.position.x, "y", originalPosition.y + 100, "z", myTransform.position.z, "time", 1.35f, "easetype", iTween.EaseType.easeOutSine, "onComplete", "FloatToTopDone"));
		iTween.ScaleTo(myGameObject, iTween.Hash("x", originalScale.x, "y", originalScale.y, "z", originalScale.z, "time", 1.35f, "easetype", iTween.EaseType.easeOutSine));
	}
	
	void FollowPath () {
		GameObject nextNode = null;
		// When no child name contains the index the path is over and the letter is destroyed; the
		// index still increments, but no further tween calls back.
		nextNode = GetNode(currentIndex);
		if(nextNode != null) {
			currentNode = nextNode.transform;
			iTween.MoveTo (myGameObject, iTween.Hash("x", currentNode.position.x, "y", currentNode.position.y, "z", currentNode.position.z, "time", 0.15f, "easetype", iTween.EaseType.linear, "onComplete", "FollowPath"));
			
		} else {
			Destroy (myGameObject);
		}
		currentIndex++;
	}
	
	GameObject GetNode(int n) {
		GameObject found = null;
		for (int i = 0; i < nodes.GetChildCount(); i++) {
			// A substring match that returns the first child in hierarchy order; with n = 1, any
			// name holding a 1, such as one with 10, qualifies.
			if(nodes.GetChild(i).gameObject.name.Contains("" + n)) {
				found = nodes.GetChild(i).gameObject;
				break;
			}
		}
		return found;
	}
	
	void FloatToTopDone () {
		Destroy (myGameObject);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
