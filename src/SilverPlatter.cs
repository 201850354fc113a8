/*
 * Platter that slides in at the bottom-right corner and can be hidden by turning off its renderers
 * and collider; the static instance points to the most recently awakened platter.
 */
using UnityEngine;

public class SilverPlatter : MonoBehaviour {

	Transform[] platterComponents;

	public static SilverPlatter instance = null;

	void Awake()
	{
		instance = this;
		// GetComponentsInChildren includes the object's own transform, so its own renderer is
		// toggled too.
		platterComponents = gameObject.GetComponentsInChildren<Transform>();
	}

	public void Hide(bool hide)
	{
		foreach (Transform c in platterComponents)
		{
			if(c.renderer != null)
				c.renderer.enabled = !hide;
		}
		
		collider.enabled = !hide;
	}

	public void SlideIn()
	{
		collider.enabled = false;

		// World point of the bottom-right screen corner at depth 1492 from the main camera.
		Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 1492));
		transform.position = new Vector3(pos.x + 50, pos.y - 50, transform.position.z);

		// The collider stays off during the slide and is turned on by EnableCollider when the move
		// ends.
		iTween.MoveTo(gameObject
		              , iTween.Hash("x", pos.x - 75
		              , "y", pos.y + 55
		              , "time", 1f
		              , "easetype", iTween.EaseType.easeInCubic
		              , "OnComplete", "EnableCollider"));
	}

	public void EnableCollider()
	{
		collider.enabled = true;
	}

	void OnDestroy()
	{
		instance = null;
	}
}
