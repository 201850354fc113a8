using UnityEngine;

/// <summary>
/// Sound effects by their path under Resources.
/// </summary>
public static class SFX {

	public static AudioClip GetSFX(string path) {
		return Resources.Load(path) as AudioClip;
	}
}
