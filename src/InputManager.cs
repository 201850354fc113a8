using UnityEngine;

/// <summary>
/// Throws one mouse event for each press and each release of the pointer, with the nearest object under
/// it (or null). Fed by an InputListener on the camera; a plain object, so it outlives scene loads.
/// </summary>
public class InputManager {

	public delegate void MouseEventHandler(GameObject triggeringObject, MouseEventType eventType, ButtonType buttonType, RaycastHit hit);
	public event MouseEventHandler ThrowMouseEvent;

	private static InputManager instance;
	public static InputManager Instance {
		get {
			if(instance == null)
				instance = new InputManager();
			return instance;
		}
	}

	public void Throw(GameObject triggeringObject, MouseEventType eventType, ButtonType buttonType, RaycastHit hit) {
		if(ThrowMouseEvent != null)
			ThrowMouseEvent(triggeringObject, eventType, buttonType, hit);
	}
}
