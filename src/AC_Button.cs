using UnityEngine;

/// <summary>
/// A button with two looks: set 0 and set 1 are the sprites named in sprites. A click punches it and clicks.
/// </summary>
public class AC_Button : MonoBehaviour {

	public int currentSet = 0;
	public string[] sprites;

	public void SwitchButtonSet(int set) {
		currentSet = set;
		exSprite sprite = GetComponent<exSprite>();
		if(sprite != null && sprites != null && set < sprites.Length) {
			int index = sprite.atlas.GetIndexByName(sprites[set]);
			if(index >= 0)
				sprite.SetSprite(sprite.atlas, index, false);
		}
	}

	public void PlayEffect_ButtonClicked() {
		iTween.PunchScale(gameObject, new Vector3(-0.2f, -0.2f, 0f), 0.5f);
		AudioSource.PlayClipAtPoint(SFX.GetSFX("UnlocalizedSounds/Effects/Knapp_1_Master"), Vector3.zero);
	}
}
