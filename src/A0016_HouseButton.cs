using UnityEngine;

/// <summary>
/// A0016_ house button.
/// </summary>
public class A0016_HouseButton:MonoBehaviour {
	// Use this for initialization
	void Start(){
	
	}
	
	// Update is called once per frame
	void Update() {
	
	}
}
