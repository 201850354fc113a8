using System.Collections;
using UnityEngine;

/// <summary>
/// Leaves the scene for gotoScene through the "Transit" loading scene, fading out first when asked. By
/// default a click on its own object starts it; a second Transit while one runs does nothing.
/// </summary>
public class Transition : MonoBehaviour {

	public string gotoScene;

	private bool transitOnClick = true;
	private bool transiting = false;

	public void TransitOnClick(bool onClick) {
		transitOnClick = onClick;
	}

	private void Update() {
		if(!transitOnClick || !Input.GetMouseButtonDown(0))
			return;
		RaycastHit hit;
		if(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, Camera.main.farClipPlane) && hit.collider.gameObject == gameObject)
			Transit(true);
	}

	public void Transit(bool fade) {
		if(transiting)
			return;
		transiting = true;
		StartCoroutine(TransitRoutine(fade));
	}

	private IEnumerator TransitRoutine(bool fade) {
		Settings.previousLevel = Application.loadedLevelName;
		Settings.nextLevel = gotoScene;
		// The hide-and-seek round rides on the room's camera; it goes on in the next room, not with this one.
		if(HideSeek_GameManager.instance != null)
			HideSeek_GameManager.instance.transform.parent = null;
		if(fade && Fade.Instance != null) {
			Fade.Instance.FadeOut();
			yield return new WaitForSeconds(Settings.fadeOutTime);
		}
		Application.LoadLevel("Transit");
	}
}
