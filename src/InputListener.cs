using UnityEngine;

/// <summary>
/// Sits on the camera and feeds InputManager: a press throws IsClicked, a release IsNotClicked, each with
/// the object the pointer is over.
/// </summary>
public class InputListener : MonoBehaviour {

	private void Update () {
		if(Input.GetMouseButtonDown(0))
			ThrowAtPointer(MouseEventType.IsClicked);
		if(Input.GetMouseButtonUp(0))
			ThrowAtPointer(MouseEventType.IsNotClicked);
	}

	private void ThrowAtPointer(MouseEventType eventType) {
		RaycastHit hit;
		GameObject hitObject = null;
		if(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, Camera.main.farClipPlane))
			hitObject = hit.collider.gameObject;
		InputManager.Instance.Throw(hitObject, eventType, ButtonType.leftMouse, hit);
	}
}
