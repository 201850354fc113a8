/*
 * Gives world-space edges of Camera.main's view by mapping the viewport point at the middle of
 * each edge; the height is north minus south. Every call needs a main camera.
 */
using UnityEngine;

/// <summary>
/// The world edges of the main camera's view.
/// </summary>
public static class General {

	public static float GetScrEastPoint() {
		return Camera.main.ViewportToWorldPoint(new Vector3(1f, 0.5f, 0f)).x;
	}

	public static float GetScrWestPoint() {
		return Camera.main.ViewportToWorldPoint(new Vector3(0f, 0.5f, 0f)).x;
	}

	public static float GetScrNorthPoint() {
		return Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 1f, 0f)).y;
	}

	public static float GetScrSouthPoint() {
		return Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0f, 0f)).y;
	}

	public static float GetScrHeight() {
		return GetScrNorthPoint() - GetScrSouthPoint();
	}
}
