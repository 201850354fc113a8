/*
 * Corner button that plays a localized info sound chosen for the current scene. Awake sets the
 * static instance and loads the click sound. Start waits four end-of-frame yields, then places the
 * button at the bottom-left, picks the sound by scene name and subscribes to InputManager mouse
 * events. Outside room scenes, GameMenuRoutine plays the sound once and records that in
 * PlayerPrefs, then slides the button in. Clicks run InfoRoutine, and infoRoutineRunning stops a
 * second run from starting while one is playing. OnDestroy unsubscribes and clears the instance.
 */
using UnityEngine;
using System.Collections;

public class InfoButton : MonoBehaviour {
	AudioClip	infoSound;
	exSprite	sprite;
	
	/// <summary>
	/// True for the whole of InfoRoutine, so clicks made during it start nothing.
	/// </summary>
	bool		infoRoutineRunning = false;
	
	static AudioClip clickSound;

	/// <summary>
	/// Show moves the button only when this state changes, so calling Show(true) twice moves it
	/// once.
	/// </summary>
	bool isShowing = false;

	public static InfoButton instance = null;

	void Awake()
	{
		instance = this;
		// A high render queue draws the button after most other materials.
		renderer.material.renderQueue = 32000;

		clickSound = SFX.GetSFX("UnlocalizedSounds/Effects/Knapp_1_Master");
	}


	void Start ()
	{
		StartCoroutine(WaitForSomeFrames());

	}
	
	IEnumerator WaitForSomeFrames()
	{
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		
		StartSequence();
	}


	void StartSequence()
	{
		sprite = GetComponent<exSprite>();
		
		AutoPlace();
		
		LoadSound();

		InputManager.Instance.ThrowMouseEvent += new InputManager.MouseEventHandler(MouseInputHandler);

		if(!Settings.CurrentLevelIsRoom())
		{
			StartCoroutine(GameMenuRoutine());
		}
	
		
	}

	public void MouseInputHandler(GameObject triggeringObject, MouseEventType eventType, ButtonType buttonType, RaycastHit hit)
	{
		if(triggeringObject == this.gameObject)
		{
			if(eventType == MouseEventType.IsNotClicked)
			{
				print("INFOBUTTON");
				if(!infoRoutineRunning)
				{
					AudioSource.PlayClipAtPoint(clickSound, Vector3.zero);
					StartCoroutine(InfoRoutine());
				}
			}
		}
	}


	public IEnumerator GameMenuRoutine()
	{
		// GetInt returns 0 for a missing key, so the sound plays only until the flag is first set
		// to 1.
		if(PlayerPrefs.GetInt("VV_MenuPresented") == 0)
		{
			AudioSource.PlayClipAtPoint(infoSound, Vector3.zero);
			yield return new WaitForSeconds(infoSound.length);
			PlayerPrefs.SetInt("VV_MenuPresented", 1);
		}

		Show(true);
	}
	
	public IEnumerator InfoRoutine()
	{
		infoRoutineRunning = true;
		
		// In room scenes Pippi speaks the clip. Elsewhere the button slides out, plays the clip
		// through its own AudioSource, waits for its length, then returns to the corner and slides
		// back in.
		if(Settings.CurrentLevelIsRoom())
		{
			PippiCharacter pippi = GameObject.Find("Pippi").GetComponent<PippiCharacter>();
			yield return StartCoroutine(pippi.CommentRoutine(infoSound));
		}else{
			Show(false);
			
			audio.clip = infoSound;
			audio.Play();
			
			float waitTime = infoSound.length;
			yield return new WaitForSeconds(waitTime);
			
			// Show moves the button relative to where it is: by its size minus 2 and 1 units to
			// show, and by its full size to hide. Snapping back to the corner first makes the
			// slide-in end at the same spot every time.
			AutoPlace();
			
			Show(true);
		}
		
		infoRoutineRunning = false;
	}

	public void Show(bool show)
	{
		print("InfoButton Show: " + show);

		if(show != isShowing)
		{
			if(show)
			{
				iTween.MoveBy(gameObject
				              , iTween.Hash("x", renderer.bounds.size.x - 2
				              , "y", renderer.bounds.size.y  - 1
				              , "time", 1f
				              , "easetype", iTween.EaseType.easeInCubic));
				collider.enabled = true;
			}else{
				iTween.MoveBy(gameObject
				              , iTween.Hash("x", -renderer.bounds.size.x
				              , "y", -renderer.bounds.size.y
				              , "time", 1f
				              , "easetype", iTween.EaseType.easeInCubic));
				collider.enabled = false;
			}

			isShowing = show;
		}
	}
	
	void AutoPlace()
	{
		transform.position = new Vector3(General.GetScrWestPoint(), General.GetScrSouthPoint(), transform.position.z);
	}
	
	void LoadSound()
	{
		print("hello");
		// Scene names are matched exactly, and each known scene maps to one localized clip key.
		if(Application.loadedLevelName == "Room1_Hall")
			infoSound = Localizer.GetSound("003_00");
		if(Application.loadedLevelName == "Room3_Kitchen")
			infoSound = Localizer.GetSound("003_01");
		if(Application.loadedLevelName == "Room4_Dining")
			infoSound = Localizer.GetSound("003_02");
		if(Application.loadedLevelName == "Room2_stairs")
			infoSound = Localizer.GetSound("003_03");
		if(Application.loadedLevelName == "Room6_Sleeping")
			infoSound = Localizer.GetSound("003_04");
		if(Application.loadedLevelName == "Room7_Attic1")
			infoSound = Localizer.GetSound("003_05");
		if(Application.loadedLevelName == "Room8_Attic2")
			infoSound = Localizer.GetSound("003_06");
		if(Application.loadedLevelName == "GameMenu")
			infoSound = Localizer.GetSound("003_07");
	}
	
	void OnDestroy()
	{
		// A new delegate built from the same target and method matches the one added in
		// StartSequence, so this removes it.
		InputManager.Instance.ThrowMouseEvent -= new InputManager.MouseEventHandler(MouseInputHandler);
		instance = null;
	}
}
