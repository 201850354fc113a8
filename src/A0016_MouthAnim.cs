using UnityEngine;

/// <summary>
/// Pippi's mouth on the rope: the speaking animation, the mouth she keeps while balancing, and her smile
/// towards the side she won on.
/// </summary>
public class A0016_MouthAnim : MonoBehaviour {

	private exSprite sprite;
	private exSpriteAnimation speaking;

	private void Awake() {
		sprite = GetComponent<exSprite>();
		speaking = GetComponent<exSpriteAnimation>();
	}

	public void StopSpeaking() {
		if(speaking != null)
			speaking.Stop();
	}

	public void SetMouth_ToPhys() {
		SetMouth("Mouth_Phys");
	}

	public void SetMouth_ToWin(bool fromLeftToRight) {
		SetMouth(fromLeftToRight ? "Mouth_WinRight" : "Mouth_WinLeft");
	}

	private void SetMouth(string name) {
		int index = sprite.atlas.GetIndexByName(name);
		if(index >= 0)
			sprite.SetSprite(sprite.atlas, index, false);
	}
}
