/*
 * Runs one round of a rope-walking game. Start caches scene objects by name, plays an intro
 * animation and speech, then shows an intro screen. Update routes clicks on named buttons and lets
 * the player grab Pippi's pivot to start and hold a round. It ends the round when Pippi reaches
 * the end or her fall animation finishes, and it ramps difficulty with the timer. EndGame compares
 * the per-second score with the record stored under the PlayerPrefs key ROPEWALKER, plays a random
 * voice clip and, on a win, changes scene once that clip ends. gameHasStarted and gameHasEnded
 * keep a round from starting or ending twice.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A0016_ game controller.
/// </summary>
public class A0016_GameController:MonoBehaviour {
	public Transform helperRingPrefab;
	/// <summary>
	/// The ring instance made by ShowHelperRing; RemoveHelperRing destroys it, so at most one ring
	/// exists at a time.
	/// </summary>
	private Transform activeHelperRing;
	public bool magneticDrag = false;
	private AC_Timer timer;
	private AC_Button quitButton;
	private A0016_PippiAnim anim;
	private A0016_Audience audience;
	private A0016_Highscore highScore;
	private A0016_PippiController pippiController;
	private A0016_MouthAnim mouthAnim;
	private A0016_MousePointer mousePointer;
	public Transform pippiWin;
	public Transform pippiWinLeft;
	private Transform intro;
	public Transform introScreen;
	public Transform replayButton;
	/// <summary>
	/// Live copy of introScreen; ShowIntroScreen creates it only while this is null, and the
	/// Switch_Button case reads it.
	/// </summary>
	private Transform introClone;
	private bool showingIntroScreen;
	private bool gameHasStarted;
	/// <summary>
	/// Set in Update when a round ends so EndGame runs once per round; cleared again by the Start
	/// and Replay buttons.
	/// </summary>
	public bool gameHasEnded;
	private bool changeDifficulty;
	private A0016_ReplayButton roundReplayButton;
	private ScorePlate scorePlate;
	private A0016_HighScorePlate highScorePlate;
	/// <summary>
	/// While startScoreCount is true, scoreTick counts down the seconds between score points.
	/// </summary>
	private bool startScoreCount = false;
	private float scoreTick = 1f;
	
	private GeneralSoundPlayer gsp;
	/// <summary>
	/// Set on the first grab, so the intro speech is cut off only once for this component.
	/// </summary>
	private bool oncelean;
	
	// Use this for initialization
	void Awake() 
	{
		// Added in Awake so the sound player exists before Start launches PlayIntroSound.
		gsp = gameObject.AddComponent<GeneralSoundPlayer>();
	}

	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start() 
	{
		timer = GameObject.Find("AC_TimerObject").GetComponent<AC_Timer>();
		quitButton = GameObject.Find("Quit_Button").GetComponent<AC_Button>();
		pippiController = GameObject.Find("Mover").GetComponent<A0016_PippiController>();
		mouthAnim = GameObject.Find("Pippi_Body").transform.FindChild("Body_Pivot/Head_Pivot/Pippi_Head/Pippi_1_Mouth").GetComponent<A0016_MouthAnim>();
		intro = GameObject.Find("IntroAnim").transform;
		anim = GameObject.Find("Pippi_Pivot").transform.FindChild("Pippi_Body/Body_Pivot/Pippi_FallAnim").GetComponent<A0016_PippiAnim>();
		// Pippi cannot be steered until GrabPippiFoot enables controls on the first grab of a
		// round.
		pippiController.DisableControls();
		
		replayButton.renderer.enabled = false;
		
		highScore = GameObject.Find("HighScoreObject").GetComponent<A0016_Highscore>();
		highScore.LoadHighScore();
		highScore.DisplayHighscore();
		
		// Started by name, so renaming DisplayIntro requires changing this string too.
		StartCoroutine("DisplayIntro");
		audience = GameObject.Find("AudienceObject").GetComponent<A0016_Audience>();
		
		roundReplayButton = GameObject.Find("ReplayButtonA0016").GetComponent<A0016_ReplayButton>();
		
		scorePlate = GameObject.Find("ScoreA0016").GetComponent<ScorePlate>();
		scorePlate.SetScore(0);
		scorePlate.Show();
		
		highScorePlate = GameObject.Find("HighScoreA0016").GetComponent<A0016_HighScorePlate>();
		// PlayerPrefs.GetInt returns 0 when the key is missing, for example right after
		// ResetHighScore.
		highScorePlate.SetScore(PlayerPrefs.GetInt("ROPEWALKER"));
		highScorePlate.Show(0.5f);
		
		Destroy(scorePlate.transform.FindChild("MultiplierBg").gameObject);
		StartCoroutine(PlayIntroSound());
	}
	
	private IEnumerator PlayIntroSound()
	{
		// Waiting to the end of the first frame starts the clip and speaking animation after this
		// frame's Start calls.
		yield return new WaitForEndOfFrame();
		
		AudioClip ac = Localizer.GetSound("022_00");
		gsp.Play(ac, 1f, 1f);
		
		pippiController.pippi.transform.FindChild("Pippi_Body").gameObject.GetComponentInChildren<exSpriteAnimation>().Play("SpeakSprite1");
		// Keeps the speaking sprite animation running for the clip's length.
		yield return new WaitForSeconds(ac.length);
		
		//If the player isnt playing this has to stop
		GameObject g = pippiController.pippi.transform.FindChild("Pippi_Body").gameObject;
		// Stops the speaking animation only if it can still be found after the wait.
		if (g != null && g.GetComponentInChildren<exSpriteAnimation>() != null)
		{
			g.GetComponentInChildren<exSpriteAnimation>().Stop();
		}
	}
	
	
	
	
	public static void ResetHighScore()
	{
		// Deletes the same key that Start reads and EndGame writes for the record.
		PlayerPrefs.DeleteKey("ROPEWALKER");
	}
	
	/// <summary>
	/// Gets whether Pippi walks from left to right.
	/// </summary>
	/// <returns>
	/// <c>true</c>, if walking from left to right, <c>false</c> otherwise.
	/// </returns>
	public bool GetFromLeftToRightBool()
	{
		return pippiController.fromLeftToRight;
	}

	/// <summary>
	/// Update is called once per frame.
	/// </summary>
	void Update() 
	{	
		// This ray from the mouse through the main camera is shared by the button check and the
		// grab check below.
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
	 
		// Only the first collider within 100 units counts, and only on the frame the left button
		// goes down.
		if(Physics.Raycast(ray, out hit, 100) && Input.GetMouseButtonDown(0))
		{
			string hitObject = hit.collider.name;

			if (hit.collider.transform.GetComponent<AC_Button>() != null)
			{

				AC_Button ac_button = hit.collider.transform.GetComponent<AC_Button>();

				// Cases match the hit collider's GameObject name, so renaming a button object in
				// the scene breaks its case.
				switch (hitObject)
				{
					case "Quit_Button":
						// Set 0 calls Quit. Set 1, switched on by Start_Button, reopens the intro
						// screen and returns the button to set 0.
						if (ac_button.currentSet == 0)
						{
							Quit();
						}
						else if (ac_button.currentSet == 1)
						{
							ShowIntroScreen();
							ac_button.SwitchButtonSet(0);
						}
					
						// This check runs after the set check, so a visible button in set 1
						// reaches ShowIntroScreen twice; the second call adds no second copy
						// because introClone then exists. The button is then hidden.
						if (ac_button.renderer.enabled)
						{
							ShowIntroScreen();
							ac_button.SwitchButtonSet(0);
							ac_button.renderer.enabled = false;
						}
						break;
					
					case "Start_Button":
						if (replayButton.renderer.enabled)
						{
							replayButton.renderer.enabled = false;
						}
					
						// Resets the round and starts the score count. Pippi still waits for a
						// grab, which calls StartGame again while gameHasStarted is false and so
						// resets the score once more.
						StartGame();
						if (introClone)
						{
							introClone.GetComponent<A0016_IntroScreen>().FadeOut();
						}
						showingIntroScreen = false;
						gameHasEnded = false;
						// Set 1 makes the next click on this button reopen the intro screen, as
						// handled above.
						quitButton.SwitchButtonSet(1);
						quitButton.renderer.enabled = true;
					
						break;
					
					case "Replay_Button":
						// Acts only while the replay button is visible, which happens after
						// EndGame.
						if (replayButton.renderer.enabled)
						{
							replayButton.renderer.enabled = false;
							pippiController.ResetPosition();
							mouthAnim.SetMouth_ToPhys();
							gameHasEnded = false;
							timer.StopTimer();
							timer.ResetTimer();
							ac_button.PlayEffect_ButtonClicked();
							highScore.LoadHighScore();
							ShowHelperRing();
						}
						break;
					
					case "Switch_Button":
					
					
						// Set 0 shows the second texture and the credits text; set 1 restores the
						// first texture and hides the credits.
						if (ac_button.currentSet == 0)
						{
							introClone.GetComponent<A0016_IntroScreen>().SwitchTexture(1);
							introClone.GetComponent<A0016_IntroScreen>().ShowCredits(true);
						}
						else if (ac_button.currentSet == 1)
						{
							introClone.GetComponent<A0016_IntroScreen>().SwitchTexture(0);
							introClone.GetComponent<A0016_IntroScreen>().ShowCredits(false);
						}
						break;
					
					case "AC_WebpageLauncher":
						
						break;
				}
				
				// Plays the click effect for any visible AC_Button, including ones with no case
				// above.
				if (ac_button.renderer.enabled)
				{
					ac_button.PlayEffect_ButtonClicked();
				}
			}
		}


		//If mousebutton down while pippi isnt holded 
		//Then create raycast in main camera for the physed segments of the rope ladder
		if (Input.GetMouseButtonDown(0) && !pippiController.isHolding && Physics.Raycast(ray, out hit, 100) && hit.collider.name == "Pippi_Pivot")
		{
			// A click on Pippi_Pivot while she is not held grabs her, unless an instantiated intro
			// screen copy exists. Any click while she is held releases her, whatever it hits.
			if (!GameObject.Find("IntroScreen(Clone)"))
			{
				GrabPippiFoot(hit);
			}
		}
		else if (Input.GetMouseButtonDown(0) && pippiController.isHolding)
		{
			ReleasePippiFoot();
		}
		
		//If Pippi destination is reached without falling then end game
		if (pippiController.CheckIfEndPos() && !anim.falling && !gameHasEnded)
		{
			// A round is won when Pippi reaches the end without falling. It is lost when she is
			// away from the end, falling, and the fall clip has stopped. Setting gameHasEnded
			// first keeps EndGame to one call per round.
			gameHasEnded = true;
			EndGame();
		}
		//If Pippi is falling
		else if (!pippiController.CheckIfEndPos() && anim.falling && !anim.fall.animation.isPlaying && !gameHasEnded)
		{
			gameHasEnded = true;
			EndGame();
		}
		
		//Every two seconds the game is getting harder, if 15 seconds has passed
		if (timer.GetTimerValue() > 15 && timer.GetTimerValue() % 2 == 1)
		{
			// The timer value is a whole number here. While it is above 15 and odd (17, 19, ...),
			// these increments apply on every frame of that second, and none apply during even
			// seconds. Each value stops growing after the first step that reaches its cap, for
			// example 180 for pushSpeed.
			if (pippiController.pushSpeed < 180)
			{
				pippiController.pushSpeed += 0.015f;
			}
			
			if (pippiController.ipadPushSpeed < 250)
			{
				pippiController.ipadPushSpeed += 0.015f;
			}
			
			if (pippiController.forceMultiplier < 5.5f)
			{
				pippiController.forceMultiplier += 0.0045f;
			}
			
			// hinge.spring returns a struct copy, so the changed JointSpring must be assigned
			// back. The damper can dip just below 0 on its last step, for example 0.01 becomes
			// -0.005.
			if (pippiController.hinge.spring.damper > 0)
			{
				JointSpring j;
				j = new JointSpring();
				j.damper = pippiController.hinge.spring.damper;
				j.damper -= 0.015f;
				pippiController.hinge.spring = j;
			}
		}
		ScoreLogic();
	}

	/// <summary>
	/// scoreTick drops by the frame time from 1. Once it is below 0 it resets to 1 and adds a
	/// point, so the score rises about once per second, roughly every 61 frames at 60 frames per
	/// second. The score stops at 9999.
	/// </summary>
	void ScoreLogic()
	{
		// Increase score every sec
		if (startScoreCount)
		{
			if (scoreTick < 0f)
			{
				scoreTick = 1f;
				// Increase score one point
				if (scorePlate.GetScore() != 9999)
					scorePlate.SetScore(scorePlate.GetScore() + 1);
			}
			else
			{
				scoreTick -= Time.deltaTime;
			}
		}
	}

	/// <summary>
	/// Grabs Pippi's foot.
	/// </summary>
	/// <param name='hitInfo'>
	/// Information about the physical segment that was hit with the mouse pointer.
	/// </param>
	void GrabPippiFoot(RaycastHit hitInfo)
	{
		// The first grab of a round does the real start: controls on, physics unfrozen, Pippi
		// attached and the timer running. This is blocked while the replay button shows.
		if (!gameHasStarted && !replayButton.renderer.enabled)
		{
		    StartGame();
			pippiController.EnableControls();
			pippiController.FreezePhysics(false);
			pippiController.AttachToPippi();
			gameHasStarted = true;
			timer.StartTimer();
			// Only on the very first grab for this component, every child AudioSource is stopped
			// and emptied and the speaking animation halted, cutting off the intro speech.
			if (!oncelean)
			{
				oncelean = true;
				
				AudioSource[] sources = gameObject.GetComponentsInChildren<AudioSource>();
				foreach (AudioSource a in sources)
				{
					a.Stop();
					a.clip = null;
				}
				pippiController.pippi.transform.FindChild("Pippi_Body").gameObject.GetComponentInChildren<exSpriteAnimation>().Stop();
			}
		}
		
		// Holding is refused while Pippi is falling or the replay button shows; the helper ring is
		// removed either way.
		if (!pippiController.GetFallingState() && !replayButton.renderer.enabled)
		{
			pippiController.isHolding = true;
		}
		
		RemoveHelperRing();
	}
	
	/// <summary>
	/// Releases the pippi's foot.
	/// </summary>
	void ReleasePippiFoot()
	{
		// Dropping the hold also zeroes Pippi's speed.
		pippiController.isHolding = false;
		pippiController.speed = 0;
	}
	
	/// <summary>
	/// Called when the quit button is pressed.
	/// </summary>
	void Quit()
	{
	}
	
	/// <summary>
	/// Starts the game.
	/// </summary>
	void StartGame()
	{
		// Resets fall state, position, timer, mouth and score and shows the helper ring.
		// gameHasStarted stays false, so the next grab still starts the timer.
		anim.falling = false;
		gameHasStarted = false;
		pippiController.SetFallingState(false);
		pippiController.ResetPosition();
		timer.StopTimer();
		timer.ResetTimer();
		mouthAnim.StopSpeaking();
		mouthAnim.SetMouth_ToPhys();
		highScore.LoadHighScore();
		ShowHelperRing();
		scorePlate.SetScore(0);
		startScoreCount = true;
	}
	
	/// <summary>
	/// Shows the helper ring.
	/// </summary>
	private void ShowHelperRing()
	{
		// Unity's overloaded null check also treats a destroyed ring as missing, so a new ring is
		// made after RemoveHelperRing.
		if (!activeHelperRing)
		{
			Transform pivot = GameObject.Find("Pippi_Pivot").transform;
			activeHelperRing = Instantiate(helperRingPrefab, helperRingPrefab.position, helperRingPrefab.rotation) as Transform;
			activeHelperRing.parent = pivot;
			activeHelperRing.localPosition = new Vector3(0f, 0f, -1f);
		}
	}
	
	/// <summary>
	/// Removes the helper ring.
	/// </summary>
	private void RemoveHelperRing()
	{
		if (activeHelperRing)
		{
			Destroy(activeHelperRing.gameObject);
		}
	}
	
	/// <summary>
	/// Ends the game.
	/// </summary>
	void EndGame()
	{
		startScoreCount = false;
		// Disable Pippi control
		pippiController.DisableControls();
		
		// Stop time counter
		timer.StopTimer();
		
		// Determine win or loss
		if (!pippiController.GetFallingState() && !anim.falling)
		{
			// A win needs both the controller and the fall animation to report no fall. A loss
			// with the controller's falling state set instead enables the round replay button.
			highScore.SaveHighScore(timer.GetTimerValue());
			highScore.LoadHighScore();
			highScore.DisplayHighscore();
			
			// Performe Pippi win animations
			pippiController.FreezePhysics(true);
			mouthAnim.SetMouth_ToWin(pippiController.fromLeftToRight);
			pippiController.ShowPippiPhysics(false);
			
			if (pippiController.fromLeftToRight)
			{
				Instantiate(pippiWin, pippiWin.position, pippiWin.rotation);
			}
			else
			{
				Instantiate(pippiWinLeft, pippiWinLeft.position, pippiWinLeft.rotation);
			}
			

			// Check if highscore was beatin
			if (highScorePlate.GetScore() < scorePlate.GetScore())
			{
				// The visible plates decide the record. If this round's score beats the shown high
				// score, the plate and the ROPEWALKER key both take it and the star effect and a
				// record clip play; otherwise an outro clip plays. Either clip leads to a scene
				// change when it ends.
				highScorePlate.SetScore(scorePlate.GetScore());
				PlayerPrefs.SetInt("ROPEWALKER", scorePlate.GetScore());
				highScorePlate.ShowAndStarEmit();
				PlayRecordSound();
			}
			else
			{
				PlayOutroSound();
			}
		}
		
		// Show replay button
		else if (pippiController.GetFallingState())
		{
			roundReplayButton.Enable();
		}
		
		// Enable Replay button
		if (!replayButton.renderer.enabled)
		{
			// Runs on both win and loss, and ShowReplayButton disables controls again.
			ShowReplayButton();
		}
		
		gameHasStarted = false;
		anim.HideRightArrow();
		anim.HideLeftArrow();
	}
	
	private void PlayRecordSound()
	{
		AudioClip ac;
		// Random.Range with ints excludes the upper bound, so rand is 1, 2 or 3 and each clip is
		// equally likely.
		int rand = Random.Range(1, 4);
		if (rand == 1)
		{
			ac = Localizer.GetSound("022_01_1");
		}
		else if (rand == 2)
		{
			ac = Localizer.GetSound("022_01_2");
		}
		else
		{
			ac = Localizer.GetSound("022_01_3");
		}
		
		gsp.Play(ac, 1f, 1f);
		
		StartCoroutine(TransistAfter(ac.length));
	}
	
	private void PlayOutroSound()
	{
		AudioClip ac;
		int rand = Random.Range(1, 4);
		if (rand == 1)
		{
			ac = Localizer.GetSound("022_05_1");
		}
		else if (rand == 2)
		{
			ac = Localizer.GetSound("022_05_2");
		}
		else
		{
			ac = Localizer.GetSound("022_05_3");
		}
		
		gsp.Play(ac, 1f, 1f);
		
		StartCoroutine(TransistAfter(ac.length));
	}
	
	public void PlayFallingSound()
	{
		
		// Every child AudioSource is stopped before the falling clip, so earlier voices do not
		// overlap it.
		AudioSource[] sources = gameObject.GetComponentsInChildren<AudioSource>();
		foreach (AudioSource a in sources)
		{
			a.Stop();
			a.clip = null;
		}
		
		AudioClip ac;
		// rand is 1 to 6. After this clip's length, AfterFallingSoundPlayFellSound plays a second
		// clip, also picked from six.
		int rand = Random.Range(1, 7);
		if (rand == 1)
		{
			ac = Localizer.GetSound("022_02_1");
		}
		else if (rand == 2)
		{
			ac = Localizer.GetSound("022_02_2");
		}
		else if (rand == 3)
		{
			ac = Localizer.GetSound("022_02_3");
		}
		else if (rand == 4)
		{
			ac = Localizer.GetSound("022_02_4");
		}
		else if (rand == 5)
		{
			ac = Localizer.GetSound("022_02_5");
		}
		else
		{
			ac = Localizer.GetSound("022_02_6");
		}

		gsp.Play(ac, 1f, 1f);
		StartCoroutine(AfterFallingSoundPlayFellSound(ac.length));
	}

	IEnumerator AfterFallingSoundPlayFellSound(float s)
	{
		yield return new WaitForSeconds(s);

		int rand = Random.Range(1,7);
		AudioClip ac;
		if (rand == 1)
		{
			ac = Localizer.GetSound("022_03_1");
		}
		else if (rand == 2)
		{
			ac = Localizer.GetSound("022_03_2");
		}
		else if (rand == 3)
		{
			ac = Localizer.GetSound("022_03_3");
		}
		else if (rand == 4)
		{
			ac = Localizer.GetSound("022_03_4");
		}
		else if (rand == 5)
		{
			ac = Localizer.GetSound("022_03_5");
		}
		else
		{
			ac = Localizer.GetSound("022_03_6");
		}
		
		gsp.Play(ac, 1f, 1f);
	}
	
	/// <summary>
	/// Transits back to the room after the given delay.
	/// </summary>
	/// <returns>
	/// The coroutine.
	/// </returns>
	IEnumerator TransistAfter(float s)
	{
		yield return new WaitForSeconds(s);
		// The destination scene depends on Pippi's walking direction, as in the back button's own
		// choice.
		if (pippiController.fromLeftToRight)
		{
			gameObject.GetComponent<Transition>().gotoScene = "Room7_Attic1";
			gameObject.GetComponent<Transition>().Transit(false);
		}
		else
		{
			gameObject.GetComponent<Transition>().gotoScene = "Room8_Attic2";
			gameObject.GetComponent<Transition>().Transit(false);
		}
	}
	
	/// <summary>
	/// Shows the intro screen.
	/// </summary>
	void ShowIntroScreen()
	{
		// Creates at most one intro screen at a time. FadeOut destroys it, which lets a later call
		// create a new one.
		if (!introClone && introScreen != null)
		{
			introClone = Instantiate(introScreen, introScreen.position, introScreen.rotation) as Transform;
			showingIntroScreen = true;
		}
	}
	
	/// <summary>
	/// Shows the replay button.
	/// </summary>
	public void ShowReplayButton()
	{
		pippiController.DisableControls();
		replayButton.renderer.enabled = true;
	}
	
	/// <summary>
	/// Displays the intro.
	/// </summary>
	/// <returns>
	/// The intro.
	/// </returns>
	IEnumerator DisplayIntro()
	{
		intro.animation.Play();
		// Polls once per fixed update until the intro animation stops, then shows the intro
		// screen.
		while (intro.animation.isPlaying)
		{
			yield return new WaitForFixedUpdate();
			if (!intro.animation.isPlaying)
			{
				break;
			}
		}
		ShowIntroScreen();
	}
}
