using UnityEngine;

/// <summary>
/// Counts the seconds while it runs.
/// </summary>
public class AC_Timer : MonoBehaviour {

	private float elapsed = 0f;
	private bool running = false;

	private void Update() {
		if(running)
			elapsed += Time.deltaTime;
	}

	public void StartTimer() {
		running = true;
	}

	public void StopTimer() {
		running = false;
	}

	public void ResetTimer() {
		elapsed = 0f;
	}

	/// <summary>
	/// Whole seconds.
	/// </summary>
	public int GetTimerValue() {
		return (int)elapsed;
	}
}
