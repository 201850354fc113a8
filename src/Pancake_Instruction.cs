/*
 * On Start, computes the world point for the screen's bottom-left corner, 1350 units in front of
 * the main camera.
 */
using UnityEngine;

public class Pancake_Instruction : MonoBehaviour {
	
	public float xPixels;
	public float yPixels;
	
	// Use this for initialization
	void Start () {
		AutoPlace();
	}
	
	private void AutoPlace() {
		Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 1350));
	}
}
