using UnityEngine;

/// <summary>
/// Finds the nearest object under a touch, or along a ray through the world.
/// </summary>
public class RaycastMagic {

	private static RaycastMagic instance;
	public static RaycastMagic Instance {
		get {
			if(instance == null)
				instance = new RaycastMagic();
			return instance;
		}
	}

	public GameObject RaycastScene(GenericTouch touch) {
		RaycastHit hit;
		if(Physics.Raycast(Camera.main.ScreenPointToRay(touch.position), out hit, Camera.main.farClipPlane))
			return hit.collider.gameObject;
		return null;
	}

	// A ray that starts inside a collider does not hit that collider, so an item can cast from within itself.
	public GameObject RaycastWorld(Vector3 origin, Vector3 direction, float distance) {
		RaycastHit hit;
		if(Physics.Raycast(origin, direction, out hit, distance))
			return hit.collider.gameObject;
		return null;
	}
}
