/*
 * Holds the scene characters and moves the first two of them to intro or outro marker positions,
 * or shows or hides them.
 */
using UnityEngine;

public class Bday_Characters : MonoBehaviour {
	
	public GameObject[] characters;
	
	public Transform[] introPositions;
	public Transform[] outroPositions;
	
	// Use this for initialization
	void Start () {
	
	}
	
	public void ShowAllCharacters(bool show) {
		foreach(GameObject character in characters) {
			character.SetActiveRecursively(show);
		}
	}
	
	public void ShowTommyAndAnnika(bool show) {
		// The first two entries of characters are taken to be the pair shown together.
		characters[0].SetActiveRecursively(show);
		characters[1].SetActiveRecursively(show);
	}
	
	public void PositionCharactersForIntro() {
		// Only indices 0 and 1 are moved, so characters and both position arrays need at least two
		// entries.
		for(int i = 0; i < 2; i++) {
			characters[i].transform.position = introPositions[i].position;
		}
	}
	
	public void PositionCharactersForOutro() {
		for(int i = 0; i < 2; i++) {
			characters[i].transform.position = outroPositions[i].position;
		}	
	}
}
