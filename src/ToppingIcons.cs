/*
 * Keeps the topping icons mutually exclusive. A click on any listed icon deactivates all the
 * others, and the clicked icon activates itself through its own handler.
 */
using UnityEngine;

public class ToppingIcons : MonoBehaviour {

	public ToppingIcon[] icons;
	
	// Use this for initialization
	void Start () {
		InputManager.Instance.ThrowMouseEvent += new InputManager.MouseEventHandler(MouseInputHandler);
	}
	
	public void OnEnable() {
		animation.Play();
	}
	
	public void MouseInputHandler(GameObject triggeringObject, MouseEventType eventType, ButtonType buttonType, RaycastHit hit) {
		
		// Clicks on objects that are not listed icons are ignored.
		if (eventType == MouseEventType.IsClicked && IsIcon(triggeringObject) >= 0) {
			foreach(ToppingIcon icon in icons) {
				if (icon.gameObject != triggeringObject) {
					icon.Deactivate();
				}
			}
		}
	}
	
	public void Reset() {
		
		foreach(ToppingIcon icon in icons) {
			icon.Reset();
		}
		
		// Reset collapses the group to zero scale and deactivates it; OnEnable replays its
		// animation when it is shown again.
		transform.localScale = Vector3.zero;
		gameObject.SetActiveRecursively(false);
	}
	
	private int IsIcon(GameObject obj) {
		for (int i = 0; i < icons.Length; i++) {
			if (obj == icons[i].gameObject) {
				return i;
			}
		}
		return -1;
	}
	
	void OnDestroy() {
		InputManager.Instance.ThrowMouseEvent -= new InputManager.MouseEventHandler(MouseInputHandler);
	}
}
