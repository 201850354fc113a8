/*
 * Sets the score text and spawns floating "+n" indicators that travel down from the counter by one
 * indicator height.
 */
using UnityEngine;

public class JuggleScoreCounter : MonoBehaviour {
	
	Transform myTransform;
	
	void Start(){
		myTransform = transform;
	}

	public void IndicateScore(int n, GameObject g){
		
		GameObject gt = Instantiate(g) as GameObject;
		
		JuggleScoreIndicator js = gt.GetComponent<JuggleScoreIndicator>();
		
		Vector3 v = myTransform.position;
		
		// Target sits the spawned text's own rendered height below the counter.
		v.y -= (gt.renderer.bounds.max.y - gt.renderer.bounds.min.y);
		
		gt.transform.position = myTransform.position;
		
		// Set right after Instantiate and before the indicator's Start reads them.
		js.localScore = n;
		js.travleToPosition = v;
	}
	
	public void ChangeScore(int n){
		gameObject.GetComponent<TextMesh>().text = string.Empty + n;
	}
	
	void Update(){
	
	}
}
