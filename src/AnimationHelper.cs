/*
 * Plays or stops clips on indexed arrays of Unity and exSprite animations; the play methods take
 * the array index from the last character of the name they are given.
 */
using UnityEngine;

public class AnimationHelper : MonoBehaviour {
	public exSpriteAnimation[] ex2dAnimations;
	public Animation[] unityAnimations;
	
	private void Awake () {
		
	}

	public void StartUnityAnimation(string name) {
		// Only one digit is read: "Jump1" plays clip "Jump" on element 1.
		int index = System.Int32.Parse(name.Substring(name.Length - 1, 1));
		name = name.Substring(0, name.Length - 1);
		unityAnimations[index].Play(name);
	}
	public void StartEx2dAnimation(string name) {
		int index = System.Int32.Parse(name.Substring(name.Length - 1, 1));
		name = name.Substring(0, name.Length - 1);
		ex2dAnimations[index].Play(name);
	}
	public void StopUnityAnimation(int index) {
		unityAnimations[index].Stop();
	}
	public void StopEx2dAnimation(int index) {
		ex2dAnimations[index].Stop();
	}
}
