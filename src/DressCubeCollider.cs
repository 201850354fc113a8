/*
 * Tracks which objects this accessory cube is touching. It adds objects whose name contains "Head"
 * or whose parent's name contains "HerrN", and drops each one on collision exit. Touching any
 * child of an object named LillaG clears the list and tells the parent DressAssesories it was
 * eaten.
 */
using UnityEngine;
using System.Collections;

public class DressCubeCollider : MonoBehaviour {
	
	public GameObject current;
	public System.Collections.ArrayList currents;
	private string srcString = "empty";
	// Use this for initialization
	void Start () {	
		currents = new System.Collections.ArrayList();
		// Start overrides the field default, so only collisions after Start match "Head".
		srcString = "Head";
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnCollisionEnter(Collision other){
		if(other.gameObject.name.Contains(srcString)){
			currents.Add(other.gameObject);
		}
		else if(other.transform.parent != null && other.transform.parent.gameObject.name.Contains("LillaG")){
			currents.Clear();
			current = null;
			transform.parent.gameObject.GetComponent<DressAssesories>().GetEatenByLillaG();
		}
		else if(other.transform.parent != null && other.transform.parent.gameObject.name.Contains("HerrN")){
			currents.Add(other.gameObject);
		}
	}
	
	void OnCollisionExit(Collision other){
		if(currents.Count != 0 && currents.Contains(other.gameObject)){
			currents.Remove(other.gameObject);
		}
	}
}
