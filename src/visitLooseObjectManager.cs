/*
 * At Awake, attaches a VisitLooseObject to every Rigidbody under this object, then relays the
 * return-home and make-interactive calls to all of them.
 */
using UnityEngine;

public class VisitLooseObjectManager : MonoBehaviour {
	
	private GameObject myGameObject;
	
	void Awake () {
		
		myGameObject = gameObject;
		
		Rigidbody[] rigbods = myGameObject.GetComponentsInChildren<Rigidbody>();
		
		foreach(Rigidbody r in rigbods){
			// AddComponent runs the new component's Awake at once on an active object, so each
			// starting pose is captured here.
			r.gameObject.AddComponent<VisitLooseObject>();
		}
	
	}
	
	public void ReturnLooseObjectsToOriginalPosition(){
		
		VisitLooseObject[] vlos = myGameObject.GetComponentsInChildren<VisitLooseObject>();
		
		foreach(VisitLooseObject v in vlos){
			v.ReturnToOriginalPosition();
		}
		
	}
	
	public void SetAllLooseObjectsToInteractive(){
		
		VisitLooseObject[] vlos = myGameObject.GetComponentsInChildren<VisitLooseObject>();
		
		foreach(VisitLooseObject v in vlos){
			v.SetToInteractive();
		}
	}
	
	void Update () {
	
	}
}
