using System.Collections;
using UnityEngine;

/// <summary>
/// The cooking scenes' own fade: a full-screen quad from clear to black (FadeOut) or back (FadeIn), which
/// hides itself after fading in.
/// </summary>
public class CookingFade : MonoBehaviour {

	public void FadeIn(float seconds) {
		StopAllCoroutines();
		StartCoroutine(FadeRoutine(1f, 0f, seconds));
	}

	public void FadeOut(float seconds) {
		StopAllCoroutines();
		StartCoroutine(FadeRoutine(0f, 1f, seconds));
	}

	private IEnumerator FadeRoutine(float from, float to, float seconds) {
		renderer.enabled = true;
		float start = Time.time;
		float t = 0f;
		while(t < 1f) {
			renderer.material.color = new Color(0f, 0f, 0f, Mathf.Lerp(from, to, t));
			yield return null;
			t = (Time.time - start) / seconds;
		}
		renderer.material.color = new Color(0f, 0f, 0f, to);
		if(to == 0f)
			renderer.enabled = false;
	}
}
