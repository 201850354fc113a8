using UnityEngine;

/// <summary>
/// The dough on the board, a trayful of cookies: it shrinks while a cookie is stamped from it, and is sized for the
/// cookies taken; once all are taken, no piece can be dragged from it.
/// </summary>
public class CookingDough : MonoBehaviour {

	private const int cookiesFromOneDough = 7;
	private Vector3 fullScale;
	private GeneralSoundPlayer gsp;

	private void Awake() {
		fullScale = transform.localScale;
		gsp = gameObject.AddComponent<GeneralSoundPlayer>();
	}

	/// <summary>
	/// The dough sound at a pitch between the two.
	/// </summary>
	public void PlaySound(float lowPitch, float highPitch) {
		gsp.Play(SFX.GetSFX("UnlocalizedSounds/Effects/Dough_land"), 1f, Random.Range(lowPitch, highPitch));
	}

	public void Shrink() {
		transform.localScale = Vector3.MoveTowards(transform.localScale, fullScale / cookiesFromOneDough, fullScale.magnitude * 0.05f * Time.deltaTime);
	}

	/// <summary>
	/// What is left after that many cookies.
	/// </summary>
	public void Sack(int cookies) {
		Vector3 scale = fullScale * Mathf.Max(1f - (float)cookies / cookiesFromOneDough, 1f / cookiesFromOneDough);
		iTween.ScaleTo(gameObject, scale, 0.35f);
		collider.enabled = cookies < cookiesFromOneDough;
	}
}
