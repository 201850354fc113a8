/*
 * Runs the birthday scene as five states (intro, choose toy, choose wrapping, choose bow, outro),
 * switched by touching stateButtons, whose index is cast straight to the state value.
 * SwitchGameState calls EndState on the old state, which hides its objects and records lastState,
 * then StartState on the new one, which reads lastState to pick wrap or unwrap animations. Buttons
 * 2 and 3 are unlocked by Bday_Present once a toy and a paper are chosen, button 4 only after
 * UnlockLastState. In the outro, touching the present plays a give-away sequence.
 */
using UnityEngine;
using System.Collections;

public class Bday_GameControl : MonoBehaviour {
	
	public GameObject[] stateButtons;
	public GameObject[] arrows;
	public GameObject outro;
	
	/// <summary>
	/// state is what GetGameState reports to other scripts; lastState is written only by EndState.
	/// </summary>
	private BdayGameState	state,
							lastState;

	private Bday_Present present;
	private Bday_Characters characters;
	private Bday_Intro intro;
	private Bday_ChoosePresent chooseToy;
	private Bday_ChooseWrappingPaper choosePaper;
	private Bday_ColorPicker colorPicker;
	private Bday_Bows bows;
	
	/// <summary>
	/// Gates button 4: its collider is on, but OnTouch ignores it and ShowStateButton hides its
	/// arrow until UnlockLastState(true) sets this.
	/// </summary>
	private bool lastStateUnlocked = false;
	
	private Vector3 orgGravity;

	//sounds
	private AudioClip pippiOutro;
	private AudioClip[] pippiReactions;
	private AudioClip buttonClick;
	
	// Use this for initialization
	void Start () {
		orgGravity = Physics.gravity;
		// Scaled tenfold for this scene, e.g. a default (0, -9.81, 0) becomes (0, -98.1, 0);
		// OnDestroy puts the saved value back.
		Physics.gravity = orgGravity * 10f;
		
		present = GameObject.Find("BirthdayPresent").GetComponent<Bday_Present>();
		characters = GameObject.Find("Characters").GetComponent<Bday_Characters>();
		intro = GameObject.Find("_Intro").GetComponent<Bday_Intro>();
		chooseToy = GameObject.Find("_Presents").GetComponent<Bday_ChoosePresent>();
		choosePaper = GameObject.Find("_WrappingPapers").GetComponent<Bday_ChooseWrappingPaper>();
		colorPicker = GameObject.Find("_ColorPicker").GetComponent<Bday_ColorPicker>();
		bows = GameObject.Find("_Bows").GetComponent<Bday_Bows>();
		LoadSounds();
		TouchManager.Instance.BeganTouchEvent += OnTouch;
		SetupStateButtons();
		// The first state is entered directly, without EndState, so lastState keeps its default
		// until the first switch.
		StartState(BdayGameState.Intro);
	}
	
	/// <summary>
	/// Buttons 0, 1 and 4 start touchable; 2 and 3 stay off until Bday_Present calls
	/// ShowStateButton after a toy and a paper are picked.
	/// </summary>
	public void SetupStateButtons() {
		for(int i = 0; i < 5; i++) {
			if(i < 2 || i == 4)
				ShowStateButton(i, true);
			else ShowStateButton(i, false);
		}
	}
	
	public void OnTouch(GenericTouch[] genericTouches) {
		foreach(GenericTouch touch in genericTouches) {
			if(touch.phase == TouchPhase.Began) {
				GameObject objHit = RaycastMagic.Instance.RaycastScene(touch);
				int buttonIndex = GetStateButtonIndex(objHit);
				if(buttonIndex >= 0) {
					// Button 4 is ignored until unlocked; the cast to BdayGameState requires the
					// button order to match the state values.
					if(buttonIndex != 4 || lastStateUnlocked) {
						AudioSource.PlayClipAtPoint(buttonClick, Vector3.zero);
						BdayGameState newState = (BdayGameState)buttonIndex;
						SwitchGameState(newState);
						return;
					}
				}
				else if(state == BdayGameState.Outro && present.IsPresent(objHit) && !givePresentRoutineStarted) {
					StartCoroutine(GivePresentRoutine());
				}
			}
		}
	}
	
	private bool givePresentRoutineStarted = false;
	/// <summary>
	/// Slides this object's parent down to y -480, opens the present, lets Pippi react, then moves
	/// the parent back to its start y. Buttons 0 to 3 are locked throughout so the state cannot
	/// change mid-sequence. presentIndex selects both the toy sound and Pippi's line, so it must
	/// fall within the five pippiReactions.
	/// </summary>
	public IEnumerator GivePresentRoutine() {
		givePresentRoutineStarted = true;
		LockAllPreviousStates(true);
		
		
		float startY = transform.parent.position.y;
		
		iTween.MoveTo(transform.parent.gameObject, iTween.Hash("y", -480f, "time", 0.75f, "easetype", iTween.EaseType.easeInCubic));
		Character pippi = GameObject.Find("Pippi").GetComponent<Character>();
		pippi.InterruptTalk();
		
		// The present is placed here at full scale, since the outro shows it at half scale.
		present.transform.position = new Vector3(-50, 50, -200f);
		present.transform.localScale = Vector3.one;
		iTween.PunchScale(present.gameObject, Vector3.one * 0.2f, 0.75f);
		present.RemoveBows();
		yield return new WaitForSeconds(1f);
		present.ShowToy(true);
		present.Unwrap();
		
		yield return new WaitForSeconds(1f);
		
		AudioSource.PlayClipAtPoint(chooseToy.GetPresentSound(present.presentIndex), Vector3.zero);
		iTween.PunchScale(present.toySprite.gameObject, new Vector3(0.2f, 0.2f, 0f), 0.3f);
		pippi.PlayAnimation(AnimateBodyPart.FullBody, "HappyJump");
		float waittime = pippi.Talk(pippiReactions[present.presentIndex]);
		yield return new WaitForSeconds(waittime);
		present.Remove();
		yield return new WaitForSeconds(0.75f);
		LockAllPreviousStates(false);
		iTween.MoveTo(transform.parent.gameObject, iTween.Hash("y", startY, "time", 0.75f, "easetype", iTween.EaseType.easeOutCubic));
		
		givePresentRoutineStarted = false;
	}
	
	public void SwitchGameState(BdayGameState newState) {
		// Selecting the current state again does nothing, so its objects are not torn down and
		// rebuilt.
		if(state != newState) {
			EndState(state);
			StartState(newState);	
		}
	}
	
	public void EndState(BdayGameState oldState) {
		switch(oldState) {
		case BdayGameState.Intro:
			intro.ShowIntro(false);
			characters.ShowTommyAndAnnika(false);
			SetModeButtonSprite(0, "ToAIcon1");
			break;
		case BdayGameState.ChooseToy:
			chooseToy.Enable(false);
			SetModeButtonSprite(1, "GiftIcon1");
			present.ShowToy(false);
			break;
			
		case BdayGameState.ChooseWrapping:
			choosePaper.Enable(false);
			colorPicker.Show(false);
			colorPicker.ShowColorPropertyButton(false);	
			SetModeButtonSprite(2, "PaperIcon1");
			present.ShowToy(false);
			present.ShowWrappingPaper(false);
			break;
		case BdayGameState.ChooseBow:
			bows.Show(false);
			colorPicker.Show(false);
			SetModeButtonSprite(3, "RosettIcon1");
			present.ShowWrappedPresent(false);
			present.EnableBows(false, false);
			break;
		case BdayGameState.Outro:
			characters.ShowAllCharacters(false);
			ShowStateButton(4, true);
			outro.SetActiveRecursively(false);
			present.ShowWrappedPresent(false);
			present.ShowToy(false);
			present.ShowWrappingPaper(false);
			present.MoveToOriginalPosition();	
			present.EnableBows(false, false);
			break;
		}
		// Recorded after teardown so the next StartState can tell which state the player came
		// from.
		lastState = oldState;
	}
	
	public void StartState(BdayGameState newState) {
		state = newState;
		switch(newState) {
		case BdayGameState.Intro:
			intro.ShowIntro(true);
			characters.PositionCharactersForIntro();
			characters.ShowTommyAndAnnika(true);	
			SetModeButtonSprite(0, "ToAIcon2");
			break;
		case BdayGameState.ChooseToy:
			present.ShowToy(true);
			present.ShowWrappingPaper(false);
			present.ShowWrappedPresent(false);
			chooseToy.Enable(true);
			SetModeButtonSprite(1, "GiftIcon2");
			break;
		case BdayGameState.ChooseWrapping:
			present.ShowToy(true);
			// Coming back from the bow state plays the unwrap animation instead of just showing
			// the flat paper.
			if(lastState == BdayGameState.ChooseBow)
				present.Unwrap();
			else present.ShowWrappingPaper(true);
			choosePaper.Enable(true);
			colorPicker.Show(true);
			colorPicker.ShowColorPropertyButton(true);
			SetModeButtonSprite(2, "PaperIcon2");
			break;
		case BdayGameState.ChooseBow:
			// Arriving from the paper state plays the wrap animation; from any other state the
			// finished present is simply shown.
			if(lastState == BdayGameState.ChooseWrapping)
				present.Wrap();
			else present.ShowWrappedPresent(true);
			bows.Show(true);
			present.EnableBows(true, true);
			colorPicker.Show(true);
			SetModeButtonSprite(3, "RosettIcon2");
			break;
		case BdayGameState.Outro:
			characters.PositionCharactersForOutro();
			characters.ShowAllCharacters(true);
			present.MoveToFinalPosition();
			present.ShowWrappedPresent(true);
			SetModeButtonSprite(4, "PippiIcon2");
			outro.SetActiveRecursively(true);
			// In the outro the bows are drawn but their colliders are disabled.
			present.EnableBows(false, true);
			Character pippi = GameObject.Find("Pippi").GetComponent<Character>();
			float talkdur = pippi.Talk(pippiOutro);
			break;
		}
	}
	
	private int GetStateButtonIndex(GameObject obj) {
		for(int i = 0; i < stateButtons.Length; i++) {
			if(stateButtons[i] == obj) {
				return i;	
			}	
		}	
		return -1;
	}
	
	void OnDestroy() {
		TouchManager.Instance.BeganTouchEvent -= OnTouch;
		Physics.gravity = orgGravity;
	}
	
	public BdayGameState GetGameState() {
		return state;	
	}
	
	private void SetModeButtonSprite(int buttonIndex, string textureName) {
		exSprite exSpr = stateButtons[buttonIndex].GetComponent<exSprite>();
		int texIndex = exSpr.atlas.GetIndexByName(textureName);
		exSpr.SetSprite(exSpr.atlas, texIndex, false);
	}
	
	public void ShowStateButton(int index, bool show) {
		// arrows[index - 1] belongs to button index, so button 0 has no arrow; button 4's arrow
		// and icon follow lastStateUnlocked, not show.
		stateButtons[index].collider.enabled = show;
		if(index > 0) {
			if(index == 4) {
				if(lastStateUnlocked) {
					arrows[index-1].renderer.enabled = true;
					SetModeButtonSprite(4, "PippiIcon2");
				}
				else {
					arrows[index-1].renderer.enabled = false;
					SetModeButtonSprite(4, "PippiIcon1");
				}
			}
			else {
				arrows[index-1].renderer.enabled = show;
				if(show) {
					if(index == 2)
						SetModeButtonSprite(2, "PaperIcon1");
					else if(index == 3)
						SetModeButtonSprite(3, "RosettIcon1");
				}
			}
		}
	}
	
	public void UnlockLastState(bool unlock) {
		lastStateUnlocked = unlock;
		ShowStateButton(4, true);
	}
	
	public void LockAllPreviousStates(bool lockStates) {
		// Covers buttons 0 to 3 only; button 4 is left as it is.
		for(int i = 0; i < 4; i++) {
			stateButtons[i].collider.enabled = !lockStates;
		}
	}
	
	//sounds
	
	private void LoadSounds() {
		// Indexed by presentIndex in GivePresentRoutine, so the order here pairs each reaction
		// with a toy.
		pippiReactions = new AudioClip[5];
		pippiOutro = Localizer.GetSound("012_01");
		pippiReactions[0] = Localizer.GetSound("012_02_4");
		pippiReactions[1] = Localizer.GetSound("012_02_5");
		pippiReactions[2] = Localizer.GetSound("012_02_1");
		pippiReactions[3] = Localizer.GetSound("012_02_2");
		pippiReactions[4] = Localizer.GetSound("012_02_3");

		buttonClick = (AudioClip)Resources.Load("UnlocalizedSounds/Effects/Knapp_2");
	}
}
