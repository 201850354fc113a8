/*
 * Starts drags. On a new press it raycasts from the screen point. If the ray hits a decoration, it
 * moves that decoration to the next z layer so it sits in front, and attaches Follow. If it hits a
 * DecorationBox, it asks the box to spawn a new decoration. useMouse chooses between reading the
 * mouse button and reading touches.
 */
using UnityEngine;

public class DragDropper : MonoBehaviour {
	
	bool useMouse;

	// Use this for initialization
	void Start() {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(useMouse) {
			CheckMouseInput();
		} else {
			CheckTouchInput();
		}
	}
	

	public void CheckMouseInput() {
		if(Input.GetMouseButtonDown(0)) {
			// A mouse press is treated as finger id 0.
			PressedDecoration(Input.mousePosition, 0);
		}
	}

	public void CheckTouchInput() {
		foreach(Touch touch in Input.touches) {
			if(touch.phase == TouchPhase.Began) {
				PressedDecoration(touch.position, touch.fingerId);
			} 
		}
	}

	private void PressedDecoration(Vector3 screenPos, int fingerId) {
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		RaycastHit hit = new RaycastHit();
		if(Physics.Raycast(ray, out hit)) {
			Decoration decoScript = hit.collider.gameObject.GetComponent<Decoration>();
			if(decoScript != null) {
				decoScript.transform.position = new Vector3(decoScript.transform.position.x, decoScript.transform.position.y, DecorationBox.GetNextZ());
				
				Follow follow = decoScript.gameObject.AddComponent<Follow>();
				follow.touchID = fingerId;
				// lastPos starts at the press point, so Follow moves the decoration by pointer
				// deltas and it keeps its offset from the finger instead of jumping to it.
				follow.lastPos = Camera.main.ScreenToWorldPoint(screenPos);
			} else {
				DecorationBox decoBoxScript = hit.collider.gameObject.GetComponent<DecorationBox>();
				if(decoBoxScript != null) {
					decoBoxScript.PickUpDecoration(fingerId);
				}
			}
			
		}
	}

}
