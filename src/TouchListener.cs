using UnityEngine;

/// <summary>
/// Sits on the camera and feeds TouchManager each frame with Input.touches, or with the mouse as finger 0
/// when there are no touches.
/// </summary>
public class TouchListener : MonoBehaviour {

	private void Update () {
		Touch[] touches = Input.touches;
		GenericTouch[] generic;
		if(touches.Length > 0) {
			generic = new GenericTouch[touches.Length];
			for(int i = 0; i < touches.Length; i++) {
				generic[i].phase = touches[i].phase;
				generic[i].fingerId = touches[i].fingerId;
				generic[i].position = touches[i].position;
			}
		}
		else if(Input.GetMouseButton(0) || Input.GetMouseButtonUp(0)) {
			generic = new GenericTouch[1];
			generic[0].fingerId = 0;
			generic[0].position = Input.mousePosition;
			generic[0].phase = Input.GetMouseButtonDown(0) ? TouchPhase.Began : Input.GetMouseButtonUp(0) ? TouchPhase.Ended : TouchPhase.Moved;
		}
		else
			return;
		TouchManager.Instance.Throw(generic);
	}
}
