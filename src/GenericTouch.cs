using UnityEngine;

/// <summary>
/// One finger on the screen, from a real touch or from the mouse (finger 0).
/// </summary>
public struct GenericTouch {
	public TouchPhase phase;
	public int fingerId;
	public Vector2 position;
}
