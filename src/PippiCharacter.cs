/*
 * Pops the character up from below the screen to say voice clips and, on entering a room level,
 * plays an intro of a secret-key gift, a first-visit room line and a daily line. It drives the
 * Character component on the same object for clothes and talking, and pops up or down only while
 * that Character is inactive. IsBusy is true during the intro and IsCommenting during a comment;
 * the info button is hidden while a comment runs. Each step is a coroutine awaited in turn.
 */
using UnityEngine;
using System.Collections;

public class PippiCharacter : MonoBehaviour {
	private Character character;
	/// <summary>
	/// This is the pose before any pop-up, restored by PopdownRoutine.
	/// </summary>
	private Vector3 orgPos;
	private Vector3 orgScale;
	private bool isCommenting = false;
	private bool isBusy = false;

	private float pause = 0.2f;
	
	void Awake () {
		orgPos = transform.position;
		orgScale = transform.localScale;
		
		character = GetComponent<Character>();
	}

	private void Start() {
		if(Settings.CurrentLevelIsRoom()) {
			StartCoroutine(EnterRoomRoutine());
		}
	}

	private IEnumerator EnterRoomRoutine() {
		isBusy = true;

		bool keyTime = Settings.IsItSecretKeyTime();
		// Key time is checked in every room and a new day only in Room1_Hall, while hide-and-seek
		// mode turns off the room and day lines. The steps run in the order key, room, day.
		bool newRoom = Settings.HasRoomBeenVisitedBefore(Application.loadedLevelName) == false;
		bool newDay = Settings.presentDailyActivity;

		if(Application.loadedLevelName != "Room1_Hall") {
			newDay = false;
		}

		if(HideSeek_GameManager.instance != null) {
			newRoom = newDay = false;
		}

		if(keyTime || newRoom || newDay) {
			yield return StartCoroutine(PopupRoutine());

			if (keyTime) {
				yield return StartCoroutine(GiveKeyRoutine());
			}
			if(newRoom) {
				yield return StartCoroutine(NewRoomRoutine());
			}
			if(newDay) {
				yield return StartCoroutine(DailyActivityRoutine());
			}

			yield return StartCoroutine(PopdownRoutine());
		}

		isBusy = false;

		// Waits one frame before showing the info button.
		yield return null;

		if(InfoButton.instance != null) {
			InfoButton.instance.Show(true);
		}
	}
	
	/// <summary>
	/// Returns 0 at once; callers use IsCommenting to learn when the comment has ended.
	/// </summary>
	public float Comment(AudioClip comment) {
		isCommenting = true;
		StartCoroutine(CommentRoutine(comment));
		return 0;
	}

	/// <summary>
	/// A character that is already visible talks in place. A hidden one is shown, dressed from its
	/// saved clothes and popped up, with a wait of 1.2 s in all.
	/// </summary>
	public IEnumerator PopupRoutine() {

		if(!character.IsActive()) {
			Character character = GetComponent<Character>();

			ShowPippi(true);
			
			character.LoadClothes();
			
			PopUp();
			
			yield return new WaitForSeconds(1f + pause);
		}

		yield return null;		
	}

	/// <summary>
	/// Waits 0.2 s, plays the drop, hides the character after 0.8 s and restores the saved position
	/// and scale.
	/// </summary>
	public IEnumerator PopdownRoutine() {
		if(!character.IsActive()) {
			yield return new WaitForSeconds(0.2f);
			
			PopDown();
			yield return new WaitForSeconds(0.8f);
			ShowPippi(false);
			transform.position = orgPos;
			transform.localScale = orgScale;
		}

		yield return null;
	}

	public IEnumerator TalkRoutine(AudioClip comment) {
		float waitTime = character.Talk(comment);
		// Waits for the clip length plus 0.2 s.
		yield return new WaitForSeconds(waitTime + pause);
	}

	private IEnumerator DailyActivityRoutine() {
		print("DailyActvityRoutine");
		// Clearing the flag first keeps the daily line from playing again in later rooms.
		Settings.presentDailyActivity = false;

		AudioClip comment = GetDailyActivitySound();
		yield return StartCoroutine(TalkRoutine(comment));
		
		yield return new WaitForSeconds(0.5f);
	}

	private IEnumerator NewRoomRoutine() {
		print("NewRoomRoutine");
		// Marking the room as visited stops the line on later entries.
		Settings.RememberVisitingRoom(Application.loadedLevelName);

		AudioClip comment = GetCurrentRoomSound();
		yield return StartCoroutine(TalkRoutine(comment));
	}
	private IEnumerator GiveKeyRoutine() {
		print("GiveKeyRoutine");		
		Settings.OnSecretKeyGiven();

		GameObject secretKey = (GameObject) Resources.Load("SecretKey");
		AudioClip comment = Localizer.GetSound("023_01");
		yield return StartCoroutine(TalkRoutine(comment));

		PlayFindSfx();
		// The key appears at world x and y zero, 10 units past the camera on z. It spins 360
		// degrees while growing from zero over one second, then the VVIcon swallow time is
		// awaited.
		GameObject keyInstance = (GameObject) Instantiate(secretKey, new Vector3(0,0, Camera.main.transform.position.z + 10), Quaternion.identity);
		iTween.RotateAdd(keyInstance, new Vector3(0,0,360), 1);
		iTween.ScaleFrom(keyInstance, Vector3.zero, 1);
		yield return new WaitForSeconds(1);
		
		A0016_VVICON vvIcon = GameObject.Find("VVIcon").GetComponent<A0016_VVICON>();
		float waitTime = vvIcon.SwallowObject(keyInstance);
		yield return new WaitForSeconds(waitTime);
	}

	public IEnumerator CommentRoutine(AudioClip comment) {
		isCommenting = true;

		if(InfoButton.instance != null)
			InfoButton.instance.Show(false);

		yield return StartCoroutine(PopupRoutine());
		
		
		yield return StartCoroutine(TalkRoutine(comment));
		
		yield return StartCoroutine(PopdownRoutine());

		isCommenting = false;

		// The button stays hidden while a hide-and-seek game manager exists.
		if(InfoButton.instance != null && HideSeek_GameManager.instance == null) {
			InfoButton.instance.Show(true);
		}

		print("end of commentroutine");
	}

	/// <summary>
	/// Toggles the first child. On Room2_stairs, when the character is shown, its renderers get
	/// render queue 32000 so they draw after lower queues.
	/// </summary>
	public void ShowPippi(bool show) {
		print("ShowPippi " + show);
		transform.GetChild(0).gameObject.SetActiveRecursively(show);
		if(show)
			if(Application.loadedLevelName == "Room2_stairs")
				BoostRenderQueue();
	}	
	public void PopUp() {
		ShowPippi(true);
		
		// Example: if GetScrSouthPoint returns -3, the character sits at y -7.5, 50 units past the
		// camera on z, at 1.4 times scale.
		float targetY = General.GetScrSouthPoint();
		targetY *= 2.5f;
		transform.position = new Vector3(0, targetY , Camera.main.transform.position.z + 50);
		transform.localScale = new Vector3(1.4f,1.4f,1);

		if(transform.GetChild(0) == null) {
			print("NULL!!!");
		}
		transform.GetChild(0).animation.Play("PopUp");
	}
	public void PopDown() {
		transform.GetChild(0).animation.Play("PopDown");
	}
	public bool IsCommenting() {
		return isCommenting;
	}

	/// <summary>
	/// Each weekday maps to its own sound key, and GetDailyActivitySound2 uses the odd-numbered
	/// neighbour; null is returned if no day matches.
	/// </summary>
	public AudioClip GetDailyActivitySound() {
		switch(Settings.GetWeekDay()) {
			case System.DayOfWeek.Monday:
				return Localizer.GetSound("004_00");		
			case System.DayOfWeek.Tuesday:
				return Localizer.GetSound("004_02");		
			case System.DayOfWeek.Wednesday:
				return Localizer.GetSound("004_04");		
			case System.DayOfWeek.Thursday:
				return Localizer.GetSound("004_06");		
			case System.DayOfWeek.Friday:
				return Localizer.GetSound("004_08");		
			case System.DayOfWeek.Saturday:
				return Localizer.GetSound("004_10");		
			case System.DayOfWeek.Sunday:
				return Localizer.GetSound("004_12");		
		}
		return null;
	}
	public AudioClip GetDailyActivitySound2() {
		switch(Settings.GetWeekDay()) {
			case System.DayOfWeek.Monday:
				return Localizer.GetSound("004_01");		
			case System.DayOfWeek.Tuesday:
				return Localizer.GetSound("004_03");		
			case System.DayOfWeek.Wednesday:
				return Localizer.GetSound("004_05");		
			case System.DayOfWeek.Thursday:
				return Localizer.GetSound("004_07");		
			case System.DayOfWeek.Friday:
				return Localizer.GetSound("004_09");		
			case System.DayOfWeek.Saturday:
				return Localizer.GetSound("004_11");		
			case System.DayOfWeek.Sunday:
				return Localizer.GetSound("004_13");		
		}
		return null;
	}

	/// <summary>
	/// Returns null for any level name not listed.
	/// </summary>
	public AudioClip GetCurrentRoomSound() {
		string levelName = Application.loadedLevelName;
		if(levelName == "Room1_Hall") {
			return Localizer.GetSound("003_00");
		}
		if(levelName == "Room3_Kitchen") {
			return Localizer.GetSound("003_01");
		}
		if(levelName == "Room4_Dining") {
			return Localizer.GetSound("003_02");
		}
		if(levelName == "Room6_Sleeping") {
			return Localizer.GetSound("003_04");
		}
		if(levelName == "Room2_stairs") {
			return Localizer.GetSound("003_03");
		}
		if(levelName == "Room7_Attic1") {
			return Localizer.GetSound("003_05");
		}
		if(levelName == "Room8_Attic2") {
			return Localizer.GetSound("003_06");
		}
		return null;
	}

	private void BoostRenderQueue() {
		Renderer[] rends = GetComponentsInChildren<Renderer>();
		foreach(Renderer rend in rends) {
			rend.material.renderQueue = 32000;
			print("changed render queue on " + rend.gameObject.name);
		}
	}

	public void PlayFindSfx() {
		AudioClip sfx = SFX.GetSFX("UnlocalizedSounds/Effects/Hitta nytt spel_1");
		// PlayClipAtPoint plays the sound from a temporary audio source at the world origin.
		AudioSource.PlayClipAtPoint(sfx, Vector3.zero);
	}

	public bool IsBusy() {
		return isBusy;
	}
}
