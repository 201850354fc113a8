using UnityEngine;

/// <summary>
/// Start and Update are empty, so adding this changes nothing at runtime.
/// </summary>
public class VisitRotationObject : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
