/*
 * A topping button. The first click activates it: it plays the select animation and sound and sets
 * Plate's current topping. Every click on it, active or not, raises ClickedPancakeToppingEvent,
 * which makes Plate attach a new topping to the pointer.
 */
using UnityEngine;

public class ToppingIcon : MonoBehaviour {
	
	public GameObject toppingPrefab;
	
	bool isActive;
	
	AudioClip toppingSelectSound;
	
	// Use this for initialization
	void Start () {
		toppingSelectSound = SFX.GetSFX("UnlocalizedSounds/Effects/Knapp_1_Master");
		
		InputManager.Instance.ThrowMouseEvent += new InputManager.MouseEventHandler(MouseInputHandler);
	}
	
	public void MouseInputHandler(GameObject triggeringObject, MouseEventType eventType, ButtonType buttonType, RaycastHit hit) {
		
		if (triggeringObject == gameObject && eventType == MouseEventType.IsClicked) {
			
			if (!isActive) {
				Activate();
				AudioSource.PlayClipAtPoint(toppingSelectSound, Vector3.zero);
			}
			
			// Raised even when the icon is already active, so each click starts a new topping.
			GameEventManager.Instance.ThrowClickedPancakeToppingEvent();
		}
	}
	
	void OnDestroy() {
		InputManager.Instance.ThrowMouseEvent -= new InputManager.MouseEventHandler(MouseInputHandler);
	}
	
	public void Activate() {		
		isActive = true;
		animation.Play("SelectIcon");
		
		// Only a prefab named exactly "Cream" is set as sprayable; every other topping is placed
		// one at a time.
		if (toppingPrefab.name == "Cream") {
			Plate.instance.SetCurrentTopping(toppingPrefab, true);
		} else {
			Plate.instance.SetCurrentTopping(toppingPrefab, false);
		}
	}
	
	public void Deactivate() {
		// The deselect animation plays only when the icon was active, so deactivating an idle icon
		// does nothing visible.
		if (isActive) {
			animation.Play("DeselectIcon");
		}
		isActive = false;
	}
	
	/// <summary>
	/// Resets state and scale directly, without playing any animation.
	/// </summary>
	public void Reset() {
		isActive = false;
		transform.localScale = Vector3.one;
	}
	
	public bool IsActive() {
		return isActive;
	}
}
