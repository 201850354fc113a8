/*
 * Lets a bow be picked up by touch and either attached to the birthday present or sent back to
 * where it started. A touch that begins on the bow claims it. Trigger callbacks track whether the
 * bow overlaps an object whose name starts with "Present". When the claiming touch ends, that flag
 * decides between AttachToPresent and SnapBack. Start records the starting position and scale;
 * SnapBack and ResetAfterFallOff reuse them. FallOff drops the bow under physics, then after a
 * delay puts it back under "_Bows", restores its pose and opacity, and deactivates it.
 */
using UnityEngine;
using System.Collections;

public class Bday_Bow : MonoBehaviour {
	
	bool onPresent = false;
	
	/// <summary>
	/// The finger id that currently owns the bow, or -1 when none does, so only one finger controls
	/// it at a time.
	/// </summary>
	int touchID = -1;
	
	Vector3 orgScale;
	Quaternion orgRotation;
	Vector3 orgPos;
	
	// Use this for initialization
	void Start () {
		
		orgScale = transform.localScale;
		orgRotation = transform.rotation;
		orgPos = transform.position;
		
		// Subscribed here and removed in OnDestroy, so the handler never outlives the bow.
		TouchManager.Instance.GeneralTouchEvent += new TouchManager.GeneralTouchEventHandler(OnTouch);
		
		print("Start " + gameObject.name + orgPos);
	}
	
	public void EnableCollider(bool enable) {
		collider.enabled = enable;
	}
	
	public void OnTouch(GenericTouch[] genericTouches) {
		
		foreach(GenericTouch genericTouch in genericTouches) {
			
			GameObject hitObject = RaycastMagic.Instance.RaycastScene(genericTouch);
			
			// A bow can only be claimed while touchID is negative, so a second finger cannot take
			// it over. Returning right away ignores the rest of the touches in this batch.
			if (genericTouch.phase == TouchPhase.Began && touchID < 0 && hitObject == gameObject) {
				touchID = genericTouch.fingerId;
				return;
			} else if (genericTouch.phase == TouchPhase.Ended && genericTouch.fingerId == touchID) {
				// Only the end of the claiming finger counts. Whether the bow overlaps a present
				// at that moment decides where it goes.
				touchID = -1;
				if (onPresent) {
					AttachToPresent();
				} else {
					SnapBack();						
				}
				return;
			}
		}
	}
	
	
	void OnTriggerEnter(Collider other) {
		print("Triggered something! " + other.gameObject.name);
		// Matching is by name prefix, so any object named like "Present…" counts.
		if (other.gameObject.name.StartsWith("Present")) {
			onPresent = true;	
		}
	}
	
	void OnTriggerExit(Collider other) {
		print("Stopped triggering " + other.gameObject.name);
		// Leaving any "Present" object clears the flag, even if the bow still overlaps another
		// one.
		if (other.gameObject.name.StartsWith("Present")) {
			onPresent = false;	
		}
	}
	
	public void SnapBack() {
		Bday_Bows.instance.PlayBowEffect(false);
		GameObject bows = GameObject.Find("_Bows");
		transform.parent = bows.transform;
		print("SnapBack");
		
		float t = 0.75f;
		iTween.MoveTo(gameObject, orgPos, t);
		
		Bday_Present pres = GameObject.Find("BirthdayPresent").GetComponent<Bday_Present>();
	}
	
	public void AttachToPresent() {
		// Plays the attach sound, registers the bow with the present, and parents it there so it
		// moves with the present.
		Bday_Bows.instance.PlayBowEffect(true);
		iTween.PunchScale(gameObject, Vector3.one * 0.2f, 0.75f);
		Bday_Present pres = GameObject.Find("BirthdayPresent").GetComponent<Bday_Present>();
		pres.AddBow(this);
		transform.parent = pres.transform;
	}
	
	void OnDestroy() {
		TouchManager.Instance.GeneralTouchEvent -= new TouchManager.GeneralTouchEventHandler(OnTouch);
	}
	
	public void FallOff() {
		StartCoroutine(FallOffRoutine());
	}
	
	public IEnumerator FallOffRoutine() {
		rigidbody.isKinematic = false;
		rigidbody.useGravity = true;
		// The impulse is taken from the bow's own position with the vertical part doubled; at (3,
		// 5, z) the push is (3, 10, 0).
		rigidbody.AddForce(transform.position.x, transform.position.y * 2, 0, ForceMode.Impulse);
		animation.Play();
		
		// Waits 1.1 seconds for the fall before restoring the bow.
		yield return new WaitForSeconds(1.1f);
		
		// Return to the bow holder
		ResetAfterFallOff();
	}
	
	public void ResetAfterFallOff() {
		GameObject bows = GameObject.Find("_Bows");
		transform.parent = bows.transform;
						
		animation.Stop();	
		// Velocity is cleared before the body turns kinematic again, so no leftover motion carries
		// into the next fall.
		rigidbody.velocity = Vector3.zero;		
		rigidbody.isKinematic = true;
		rigidbody.useGravity = false;
		collider.enabled = true;

		transform.position = orgPos;
		transform.localScale = orgScale;
		
		exSprite sprite = GetComponent<exSprite>();
		sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, 1);
		
		// The reset bow ends inactive and has to be reactivated before it shows again.
		gameObject.active = false;
	}
}
