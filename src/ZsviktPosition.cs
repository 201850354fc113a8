/*
 * Turns a child of ZSvikt into an invisible slot that pulses in scale and takes its height from a
 * separate Bouncer object. A coroutine shifts it on x and waits by name before attaching a
 * SleepingBouncer to that object; until then Update reads its own y, so the slot holds its height.
 */
using UnityEngine;
using System.Collections;

public class ZsviktPosition : MonoBehaviour {
	
	private GameObject myGameObject;
	private Transform myTransform;
	
	private Vector3 originalScale;
	
	private float minScale = 1F;
	private float maxScale = 1F;
	private float scaleTime = 2.35F;
	
	private Transform bt;
	
	private void Awake () {
		this.gameObject.renderer.enabled = false;
	}
	
	// Use this for initialization
	void Start () {		
		myTransform = transform;
		myGameObject = gameObject;
		
		GameObject bouncer = new GameObject("Bouncer");
		
		bt = myTransform;
		StartCoroutine(WaitThenStart(bouncer));
		
		originalScale = myTransform.localScale;
		
		// Each leg of the pulse lasts 0.2 to 0.4 s, between 0.9–0.99 and 1.11–1.19 times the
		// starting scale.
		scaleTime = Random.Range(0.2f, 0.4f);
		minScale = Random.Range(0.9f, 0.99f);
		maxScale = Random.Range(1.11f, 1.19f);
		
		ScaleUp();
	}
	
	void ScaleUp () {
		iTween.ScaleTo(myGameObject, iTween.Hash("x", originalScale.x * maxScale, "y", originalScale.y * maxScale, "z", originalScale.z * maxScale, "time", scaleTime, "easetype", iTween.EaseType.easeOutSine, "onComplete", "ScaleDown"));
	}
	
	void ScaleDown () {
		iTween.ScaleTo(myGameObject, iTween.Hash("x", originalScale.x * minScale, "y", originalScale.y * minScale, "z", originalScale.z * minScale, "time", scaleTime, "easetype", iTween.EaseType.easeOutSine, "onComplete", "ScaleUp"));
	}
	
	IEnumerator WaitThenStart(GameObject bouncer) {
		float seconds = 0;
		Vector3 newPosition = myTransform.position;
		// The checks run in this order, so a name containing 0 takes the first branch even if it
		// also holds 1 or 2, while a name with none of them gets x minus 30 and a 0.3 s wait.
		if(myGameObject.name.Contains("" + 0)) {
			newPosition.x += 10f;
			seconds = 0f;
		} else if (myGameObject.name.Contains("" + 1)) {
			seconds = 0.1f;
		} else if (myGameObject.name.Contains("" + 2)) {
			seconds = 0.2f;
		} else {
			newPosition.x -= 30f;
			seconds = 0.3f;
		}
		myTransform.position = newPosition;
		
		yield return new WaitForSeconds(seconds);
		bouncer.transform.position = myTransform.parent.position;
		bt = bouncer.transform;
		SleepingBouncer sb = bouncer.AddComponent<SleepingBouncer>();
		sb.id = myGameObject.name;
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 tta = myTransform.position;
		tta.y = bt.position.y;
		myTransform.position = tta;
	}
}
