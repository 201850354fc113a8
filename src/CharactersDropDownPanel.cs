/*
 * Drives the start-screen character panel: five slots, indexed by the integer value of
 * CharacterID, each have a head, a silhouette, a Christmas variant and reaction animations held in
 * parallel arrays. ShowCharacter and HideAllCharacters switch slot objects and record which slots
 * are revealed in visibleCharacters. ShowPanel reapplies that record after reactivating the whole
 * hierarchy. RollDownPanel and RollUpPanel play the panel's own animations. PlayCharacterReaction
 * plays a randomly chosen voice clip plus the matching reaction animation, shifting to the
 * Christmas animations for slots 3 and 4 when xmasThemed is set.
 */
using UnityEngine;
using System.Collections;

// drop down panel showing faces of all characters on start-up screen, faces animate on button press
public class CharactersDropDownPanel : MonoBehaviour {

	public GameObject[] characterHeads; // starting with annika!
	public GameObject[] xmasSpecials; 
	public GameObject[] silhouettes;
	public Animation[] characterReactions; // playing animation after reaction, if character pressed
	public bool xmasThemed = false;

	bool rolledDown = false;
	/// <summary>
	/// One flag per slot, set by ShowCharacter and cleared by HideAllCharacters; the loops assume
	/// exactly five slots, so every per-slot array needs at least five entries.
	/// </summary>
	bool[] visibleCharacters = new bool[5];

	// Use this for initialization
	void Start () {
		AutoPlace();
	}

	IEnumerator TestRoutine()
	{
		HideAllCharacters();
		RollDownPanel();
		yield return new WaitForSeconds(2);
		ShowCharacter(CharacterID.HerrNilsson);
		PlayCharacterReaction(CharacterID.HerrNilsson);
	}

	// automatically place on screen
	public void AutoPlace()
	{
		Transform child = transform.GetChild(0);
		// Puts the first child 256 units left of the screen's east edge, leaving its y and z
		// untouched.
		float x = General.GetScrEastPoint() - 256; // offset X 
		child.position = new Vector3(x, child.position.y, child.position.z);
	}

	// show the head of the character given
	public void ShowCharacter( CharacterID character)
	{
		int characterIndex = (int)character;
		silhouettes[characterIndex].SetActiveRecursively(false);
		characterHeads[characterIndex].SetActiveRecursively(true);
		if(xmasThemed)
		{
			xmasSpecials[characterIndex].active = true;
			// In the Christmas theme slots 3 and 4 show only their Christmas variant, so the head
			// enabled above is switched off again.
			if(characterIndex >= 3)
			{
				characterHeads[characterIndex].SetActiveRecursively(false);
			}
		} 
		exSprite[] sprites = characterHeads[characterIndex].GetComponentsInChildren<exSprite>();
		foreach(exSprite sprite in sprites)
		{
			sprite.renderCamera = Camera.main;
		}
		visibleCharacters[characterIndex] = true;
	}

	// hide all heads
	public void HideAllCharacters()
	{
		for(int i = 0; i < 5; i++)
		{
			characterHeads[i].SetActiveRecursively(false);
			xmasSpecials[i].SetActiveRecursively(false);
			visibleCharacters[i] = false;
		}
	}

	public void RollUpPanel()
	{
		animation.Play("CharacterPanelRollUp");
		rolledDown = false;
	}

	public void RollDownPanel()
	{
		// The guard keeps the drop-down animation from restarting while the panel is already down;
		// rolling up has no such guard.
		if(rolledDown == true) return; // already rolled down
		animation.Play("CharacterPanelDropDown");
		rolledDown = true;
	}

	// play animation and play sound
	public void PlayCharacterReaction(CharacterID character)
	{
		// play sound on 0,0,0
		AudioSource.PlayClipAtPoint(GetCharacterReactionSound(character), Vector3.zero);
		int reactionAnimIndex = GetCharacterReactionAnimationIndex(character);
		if(characterReactions[reactionAnimIndex] != null)
		{
			characterReactions[reactionAnimIndex].Play();
			print(character.ToString() + 	"index " + reactionAnimIndex);
		} else print("No character reaction for " + character.ToString() + "index " + reactionAnimIndex);
	}

	public void ShowPanel( bool show)
	{
		// Activating recursively turns on every head, silhouette and Christmas variant, so the
		// loop must switch back off whatever visibleCharacters says should stay hidden; unrevealed
		// slots keep their silhouette.
		gameObject.SetActiveRecursively(show);
		if(show)
		{
			for(int i = 0; i < 5; i++)
			{
				if(visibleCharacters[i] == true) // only visible if before hidden
				{
					silhouettes[i].SetActiveRecursively(false);
					if(xmasThemed == false)
					{
						xmasSpecials[i].SetActiveRecursively(false);
					} else if(i >= 3)
					{
						characterHeads[i].SetActiveRecursively(false);
					}
				} else
				{
					characterHeads[i].SetActiveRecursively(false);
					xmasSpecials[i].SetActiveRecursively(false);
				}
			}
		}
	}

	AudioClip GetCharacterReactionSound(CharacterID character)
	{
		AudioClip clip = null;

		switch(character)
		{
			case CharacterID.Annika:
				// Integer Random.Range excludes the upper bound, so 0..3 picks one of four clips
				// here, 0..4 one of five for Tommy and 0..1 one of two for Pippi; a character with
				// no case returns null.
				int variation = UnityEngine.Random.Range(0,4);
				if(variation == 0) clip = Guttural.GetGuttural("UnlocalizedSounds/Annika/Fniss_0", false);
				else if(variation == 1) clip = Guttural.GetGuttural("UnlocalizedSounds/Annika/Fniss_1", false);
				else if(variation == 2) clip = Guttural.GetGuttural("UnlocalizedSounds/Annika/Fniss_2", false);
				else clip = Guttural.GetGuttural("UnlocalizedSounds/Annika/Fniss_3", false);
				break;
			case CharacterID.Tommy:
				variation = Random.Range(0,5);
				if(variation == 0) clip = Guttural.GetGuttural("UnlocalizedSounds/Tommy/Skratt_0", false);
				else if(variation == 1) clip = Guttural.GetGuttural("UnlocalizedSounds/Tommy/Skratt_1", false);
				else if(variation == 2) clip = Guttural.GetGuttural("UnlocalizedSounds/Tommy/Skratt_2", false);
				else if(variation == 3) clip = Guttural.GetGuttural("UnlocalizedSounds/Tommy/Skratt_3", false);
				else clip = Guttural.GetGuttural("UnlocalizedSounds/Tommy/Skratt_4", false);

				break;
			case CharacterID.Pippi:
				variation = Random.Range(0,2);
				if(variation == 0) 	clip = Guttural.GetGuttural("PIPPI_hahaa_0", false);
				else clip = Guttural.GetGuttural("PIPPI_hahaa_1", false);
				break;
			case CharacterID.HerrNilsson:
				clip = Guttural.GetGuttural("UnlocalizedSounds/HerrN/HN6", false);

				break;
			case CharacterID.LillaGubben:
				clip = Guttural.GetGuttural("UnlocalizedSounds/LillaG/LGifonstret(grym)", false);

				break;
		}
		return clip;
	}

	int GetCharacterReactionAnimationIndex(CharacterID character)
	{
		int index = (int)character;
		// three last reaction animations are for xmas stuff, changing index
		if((index >= 3) && xmasThemed == true) index = index + 2;
		return index;
	}





}
