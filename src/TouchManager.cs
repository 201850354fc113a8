using UnityEngine;

/// <summary>
/// Throws the touches of each frame: GeneralTouchEvent with all of them, and one event a phase with the
/// touches in that phase. Fed by a TouchListener on the camera; a plain object, so it outlives scene loads.
/// </summary>
public class TouchManager {

	public delegate void BeganTouchEventHandler(GenericTouch[] touches);
	public delegate void GeneralTouchEventHandler(GenericTouch[] touches);

	public event BeganTouchEventHandler BeganTouchEvent;
	public event GeneralTouchEventHandler GeneralTouchEvent;
	public event GeneralTouchEventHandler MovedTouchEvent;
	public event GeneralTouchEventHandler StationaryTouchEvent;
	public event GeneralTouchEventHandler EndedTouchEvent;
	public event GeneralTouchEventHandler CanceledTouchEvent;

	private static TouchManager instance;
	public static TouchManager Instance {
		get {
			if(instance == null)
				instance = new TouchManager();
			return instance;
		}
	}

	public void Throw(GenericTouch[] touches) {
		if(touches.Length == 0)
			return;
		if(GeneralTouchEvent != null)
			GeneralTouchEvent(touches);
		GenericTouch[] began = InPhase(touches, TouchPhase.Began);
		if(began.Length > 0 && BeganTouchEvent != null)
			BeganTouchEvent(began);
		Throw(MovedTouchEvent, touches, TouchPhase.Moved);
		Throw(StationaryTouchEvent, touches, TouchPhase.Stationary);
		Throw(EndedTouchEvent, touches, TouchPhase.Ended);
		Throw(CanceledTouchEvent, touches, TouchPhase.Canceled);
	}

	private static void Throw(GeneralTouchEventHandler handler, GenericTouch[] touches, TouchPhase phase) {
		GenericTouch[] inPhase = InPhase(touches, phase);
		if(inPhase.Length > 0 && handler != null)
			handler(inPhase);
	}

	private static GenericTouch[] InPhase(GenericTouch[] touches, TouchPhase phase) {
		return System.Array.FindAll(touches, t => t.phase == phase);
	}
}
