/*
 * Runs one stay-awake round in Unity. An intro with a play button leads to a round in which
 * characters under the players object get StayAwakeCharacter scripts and keep producing Zs, and
 * the round ends won or lost with a replay button. Awake builds the first players and looks up the
 * buttons. Update handles intro clicks and, once intro is false, keeps at least one Z under way,
 * while FixedUpdate only counts down the timers. The replay and intro paths rebuild the clock
 * through DestroyOldclockCreateNewClock, which leaves it stopped; CallBackFromClockStartGame then
 * arms the players and clears intro and the stop flag. gameLostPhase is shared state: GameLost and
 * WinningConclusion set it to halt automatic Zs, and CallBackFromClockStartGame clears it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Unity calls Awake, Start, Update and FixedUpdate on this MonoBehaviour, and from Awake onward
/// the InputManager mouse event is routed to OnClicked.
/// </summary>
public class StayAwakeMain : MonoBehaviour {
	
	public GameObject playersPrefab;
	/// <summary>
	/// Live instance of playersPrefab, replaced by a fresh instance on every setup and restart;
	/// each direct child is treated as one character.
	/// </summary>
	public GameObject players;
	public GameObject zPrefab;
	public GameObject znarkzPrefab;
	public Color zFinalColor;
	public GameObject zSviktPrefab;

	public GameObject annikaNodesPrefab;
	public GameObject tommyNodesPrefab;
	public GameObject pippiNodesPrefab;
	public GameObject herrNilssonNodesPrefab;
	private InputListener inputListener;
	private bool intro;
	/// <summary>
	/// Counted down by TickTimeLogic each physics step, starting at 10 seconds.
	/// </summary>
	private float timer = 10;
	public GameObject debugTimer;
	public TextMesh debugTimerText;

	public GameObject gameClockPrefab;
	private GameObject gameClock;
	private ClockEngine clockEngine;
	
	/// <summary>
	/// Holds boxed float lifetimes and is replaced by a new empty list on every setup and renewal,
	/// so GetAverageZLifeTimeHistory returns NaN after a restart until a lifetime is added.
	/// </summary>
	public ArrayList zLifeTimeHistory;
	/// <summary>
	/// Objects listed here, and everything under them, survive both reset methods.
	/// </summary>
	public GameObject[]	doNotDestroy;
	public GameObject[]	doDestroy;
	/// <summary>
	/// Destroyed one by one by RemoveIntroComponents when a round starts.
	/// </summary>
	public GameObject[] introGameObjects;
	private GameObject replayButton;

	//Sound
	public GeneralSoundPlayer gsp;
	
	/// <summary>
	/// Shown on the debug timer outside the intro. DependingOnZClicks resets it to 10, or to 15
	/// divided by the total zClicks.
	/// </summary>
	private float universalZTimer = 10;
	/// <summary>
	/// Picks between the two winning clips used when players has three or fewer children; cleared
	/// after each win and on replay.
	/// </summary>
	public bool pippiIsAsleep = false;
	private GameObject playButton;
	
	public exSpriteAnimation pippiMouthAnimation;
	/// <summary>
	/// Ticket of the newest PlayPippiSpeak call; only the call whose ticket still matches may stop
	/// the mouth.
	/// </summary>
	private int speechCount = 0;
	/// <summary>
	/// Latch so one mouse press is handled once during the intro; cleared on the next frame without
	/// a new press.
	/// </summary>
	private bool introClicklean = false;

	public bool sleepingNodes = true;

	public StayAwakeMain() {
		
	}
	
	/// <summary>
	/// Re-fetches the TextMesh from debugTimer and draws it magenta with renderQueue 10000, so it
	/// renders after materials with lower queues.
	/// </summary>
	private void SetupDebugTimer() {
		
		debugTimerText = debugTimer.GetComponent<TextMesh>();
		debugTimerText.text = "" + 0f;
		
		debugTimerText.renderer.material.color = Color.magenta;
		debugTimerText.renderer.material.renderQueue = 10000;
		
	}
	
	/// <summary>
	/// Adds the sound player before SetupInitialScriptReferences, subscribes OnClicked to
	/// InputManager, then enters the intro. An InputListener is added to the main camera only when
	/// it has none.
	/// </summary>
	private void Awake () {
		
		//Sound
		gsp = gameObject.AddComponent<GeneralSoundPlayer>();
		gsp.numberOfSources = 16;
		
		SetupInitialScriptReferences();
				
		//INPUT LISTENER
		InputListener inputListener = Camera.main.GetComponent<InputListener>();
		
		if(inputListener == null){
		
			Camera.main.gameObject.AddComponent<InputListener>();
			
		}
		
		InputManager.Instance.ThrowMouseEvent += OnClicked;
		
		Intro();

	}

	/// <summary>
	/// Plays the intro clip a frame later and enables the play button again, after
	/// SetupInitialScriptReferences already enabled it once.
	/// </summary>
	void Start() {

		StartCoroutine(PlayIntroSound());
					
		playButton.GetComponent<GeneralRoundButton>().Enable();
		
	}
	
	/// <summary>
	/// Waits for the end of the first frame, then plays the intro clip and moves Pippi's mouth for
	/// exactly the clip length.
	/// </summary>
	public IEnumerator PlayIntroSound() {
		
		yield return new WaitForEndOfFrame();
		
		AudioClip ac = Localizer.GetSound("015_00");
		
		gsp.Play(ac, 1f, 1f);
		
		StartCoroutine(PlayPippiSpeak(ac.length));
	}
	
	/// <summary>
	/// speechCount counts the speech calls; after s seconds the mouth is stopped unless a later
	/// speech started in between, which stops it itself.
	/// </summary>
	public IEnumerator PlayPippiSpeak(float s) {
		
		speechCount++;
		
		int thisSpeech = speechCount;
		
		pippiMouthAnimation.Play("SpeakSprite");
		
		yield return new WaitForSeconds(s);
		
		
		// Example: a 3 s speech starts as ticket 1 and a 4 s speech starts one second later as
		// ticket 2. At 3 s ticket 1 no longer matches and leaves the mouth moving; at 5 s ticket 2
		// stops it.
		if(thisSpeech == speechCount)
			pippiMouthAnimation.Stop();
				
	}
	
	private void Intro() {
		
		intro = true;
	
	}
	
	/// <summary>
	/// Both clock getters read through gameClock, which stays null until SetupScriptReferences or
	/// DestroyOldclockCreateNewClock instantiates a clock.
	/// </summary>
	public int GetGameClockTime() {
		
		return gameClock.GetComponent<ClockEngine>().GetGameTime();
	}
	
	public float GetGameTimeMillis() {
		
		return gameClock.GetComponent<ClockEngine>().GameTimeMillis();	
	}

	public void AddZLifeTimeToHistory(float lifeTime) {
		zLifeTimeHistory.Add(lifeTime);
	}
	
	public ArrayList GetZLifeTimeHistory() {
		return zLifeTimeHistory;
	}
	
	/// <summary>
	/// Sums the boxed floats and divides by Count. Lifetimes 2, 3 and 7 return 4, and an empty list
	/// gives 0 divided by 0, which is NaN.
	/// </summary>
	public float GetAverageZLifeTimeHistory() {
		
		float aggregatedLifeTime = 0;
		
		foreach (float lifeTime in zLifeTimeHistory) {
			
			aggregatedLifeTime += lifeTime;
		}

		return aggregatedLifeTime / zLifeTimeHistory.Count;
	}
	
	//Setups that are necessary in the intro AND after the intro
	private void SetupInitialScriptReferences() {
		
		//Intro
		
		playButton = GameObject.Find("PlayButton").gameObject;
		
		playButton.GetComponent<GeneralRoundButton>().Enable();
		
		//Data
		
		zLifeTimeHistory = new ArrayList();

		sleepingNodes = false;
		
		// Players are instantiated with their renderers as the prefab left them; SetRenderersTo
		// and AddPlayerScripts run only when the round starts.
		players = (GameObject) Instantiate(playersPrefab);
		// This chain of FindChild names must match the players prefab hierarchy, or the lookup
		// throws on a null child.
		pippiMouthAnimation = players.transform.FindChild("PippiSleeping").FindChild("Animation").FindChild("PippiHead").FindChild("Mouth").gameObject.GetComponent<exSpriteAnimation>();
		
		replayButton = GameObject.Find("ReplayButton");

		//DEBUG		
		SetupDebugTimer();
		
		// The replay button's colliders stay off until an ending enables them, so raycasts cannot
		// hit it during the intro or play.
		foreach(Collider c in replayButton.GetComponentsInChildren<Collider>()) {
			
			c.enabled = false;
			
		}				
	}
	
	/// <summary>
	/// Same setup as SetupInitialScriptReferences plus a new clock hidden off screen;
	/// StartGameAfterFrame uses it after the scene has been wiped.
	/// </summary>
	private void SetupScriptReferences() {
		
		//Intro
		
		playButton = GameObject.Find("PlayButton").gameObject;
		
		playButton.GetComponent<GeneralRoundButton>().Enable();
		
		//Data
		
		zLifeTimeHistory = new ArrayList();
		
		sleepingNodes = false;

		players = (GameObject) Instantiate(playersPrefab);
		pippiMouthAnimation = players.transform.FindChild("PippiSleeping").FindChild("Animation").FindChild("PippiHead").FindChild("Mouth").gameObject.GetComponent<exSpriteAnimation>();
				
		gameClock = (GameObject) Instantiate(gameClockPrefab);
		clockEngine = gameClock.GetComponent<ClockEngine>();
		clockEngine.HideClockOnSideOffScreen();
		
		replayButton = GameObject.Find("ReplayButton");
		
		//DEBUG		
		SetupDebugTimer();
		
		foreach(Collider c in replayButton.GetComponentsInChildren<Collider>()) {
			
			c.enabled = false;
			
		}
	}
	
	/// <summary>
	/// Reacts only to the replay button, only for the IsNotClicked event type and only while its
	/// renderer is visible. It then stops speech, rebuilds the round, hides the button over 0.5 s
	/// and turns its colliders back off.
	/// </summary>
	private void OnClicked (GameObject _gameObject, MouseEventType _mouseEventType, ButtonType _buttonType, RaycastHit _raycastHit) {
		
		//Replay button
		if (replayButton != null && replayButton == _gameObject && _mouseEventType == MouseEventType.IsNotClicked && replayButton.renderer.enabled) {
					
			pippiMouthAnimation.Stop();
			
			RestartGameFromRestartButton();
			
			replayButton.GetComponent<GeneralRoundButton>().AnimateHide(0f, 0.5f);
			
			pippiIsAsleep = false;
			
			foreach(Collider c in replayButton.GetComponentsInChildren<Collider>()) {
				
				c.enabled = false;
				
			}
		}
	}
	
	/// <summary>
	/// Destroys the intro objects, then arms the players and restarts the clock's ticking sound, so
	/// clockEngine must already be set.
	/// </summary>
	private void StartGame() {
		
		//Remove Intro Components
		RemoveIntroComponents();
		
		//SetupGame
		SetupStartGame();
		
		clockEngine.clockSounds.StartClock();
		
	}
	
	private void RemoveIntroComponents() {

		for(int i = 0; i < introGameObjects.Length; i++) {
			Destroy(introGameObjects[i]);
		}
		
	}
		
	private void SetupStartGame() {
		        
        SetupPlayers(); 
	}
	
	/// <summary>
	/// Touches only the children of rootNode and their subtrees, never rootNode's own renderers. A
	/// renderer on any object whose name contains ZBOX is always disabled, whatever boolean is.
	/// </summary>
	private void SetRenderersTo(Transform rootNode, bool boolean) {
				
		for(int i = 0; i < rootNode.GetChildCount(); i++) {
					
			GameObject g = rootNode.GetChild(i).gameObject;
			
			Renderer[] renderers = g.GetComponentsInChildren<Renderer>();
			
			foreach(Renderer r in renderers) {
				
				
				if(r.gameObject.name.Contains("ZBOX")) {
					
					r.enabled = false;
				}
				else {
					
					r.enabled = boolean;	
				}
			}
		}
		
	}

	private void SetupPlayers() {
		
		SetRenderersTo(players.transform, true);
		
		//Add Scripts
		AddPlayerScripts(players.transform);
	}
	

	/// <summary>
	/// Adds StayAwakeCharacter to each direct child that lacks it and gives every child a new
	/// random timeBeforeZ. A second call keeps existing components but re-randomises the timers.
	/// </summary>
	private void AddPlayerScripts(Transform rootNode) {
		
		for(int i = 0; i < rootNode.GetChildCount(); i++) {
					
			GameObject g = rootNode.GetChild(i).gameObject;

			if(g.GetComponent<StayAwakeCharacter>() == null) {
				
				g.AddComponent<StayAwakeCharacter>();

			}
			
			SetTimerOnObjectDeppendingOnMetaLogic(g);

		}
	}

	/// <summary>
	/// Runs once per physics step, so Time.deltaTime read inside TickTimeLogic is the fixed step
	/// length.
	/// </summary>
	private void FixedUpdate() {
		MetaGameLogic();
	}
	
	
	/// <summary>
	/// Order matters: the scene wipe spares players so RenewGameComponenets can destroy and replace
	/// them itself, and the clock is rebuilt last.
	/// </summary>
	private void RestartGameFromRestartButton() {
		
		ResetGameToBeginANewGameRound();
		RenewGameComponenets();
		DestroyOldclockCreateNewClock();
	}
	
	
	/// <summary>
	/// DestroyImmediate removes the old clock within this call, not at frame end. The new clock is
	/// restarted at 10, held with stop set, ticked once while stopped and left waiting.
	/// </summary>
	private void DestroyOldclockCreateNewClock() {
		DestroyImmediate(gameClock);
		clockEngine = null;
		
		gameClock = (GameObject) Instantiate(gameClockPrefab);
		clockEngine = gameClock.GetComponent<ClockEngine>();
		
		clockEngine.RestartClockEngine(10);
		clockEngine.stop = true;
		clockEngine.Tick();
		
		clockEngine.IndicateAllUnitsGo();
	}
	
	/// <summary>
	/// Clears the lifetime history and swaps players for a fresh, visible instance without scripts;
	/// SetupPlayers adds the scripts later.
	/// </summary>
	private void RenewGameComponenets() {
		
		zLifeTimeHistory = new ArrayList();
		sleepingNodes = false;
		
		DestroyImmediate(players);
		
		players = (GameObject) Instantiate(playersPrefab);
		pippiMouthAnimation = players.transform.FindChild("PippiSleeping").FindChild("Animation").FindChild("PippiHead").FindChild("Mouth").gameObject.GetComponent<exSpriteAnimation>();
		
		SetRenderersTo(players.transform, true);
	}
	

	
	/// <summary>
	/// Clears gameLostPhase and arms players, then calls StartGame, which runs SetupPlayers again
	/// and so re-randomises every timeBeforeZ. Finally it leaves the intro and releases the clock's
	/// stop flag.
	/// </summary>
	public void CallBackFromClockStartGame() {
		
		gameLostPhase = false;
		
		SetupPlayers();
		SetupDebugTimer();
		
		StartGame();
		
		intro = false;
		clockEngine.stop = false;
		
	}
	
	private void Update() {
		
		// Intro branch: handles play-button presses by raycast and also watches for the play
		// button being hidden.
		if(intro) {
			
			
			if(Input.GetMouseButtonDown(0)) {
			
				if(!introClicklean) {
					introClicklean = true;
					
					RaycastHit _raycastHit;
					Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
					
					if(Physics.Raycast(ray, out _raycastHit, 1000f)) 
					{			
						// A hit on the play button silences every AudioSource on this object and
						// its children. Once per intro, it also rebuilds the clock and returns it
						// to its original position.
						if(_raycastHit.collider.gameObject == playButton) {
							
							AudioSource[] lAudioSourceList = gameObject.GetComponentsInChildren<AudioSource>();
							foreach (AudioSource lAudioSource in lAudioSourceList) {
								
								lAudioSource.Stop();
								lAudioSource.clip = null;
								
								pippiMouthAnimation.Stop();
							}
							
							// oneIntroClick limits the clock rebuild to once per intro; it is set
							// back to true on each frame outside the intro.
							if(oneIntroClick) {
								
								DestroyOldclockCreateNewClock();
								
								clockEngine.HideClockOnSideOffScreen();
								clockEngine.GoToOriginalPosition();
								oneIntroClick = false;
							}
						}
					}
				}
			}
			else if (introClicklean) {
				introClicklean = false;
			}
			
			//Make clock visible again after start menu
			if(playButton.renderer != null && !playButton.renderer.enabled) {
				
				
				// Runs on every intro frame while the play button's renderer is off, so audio is
				// stopped each frame, while oneIntroClick still limits the clock rebuild to once.
				AudioSource[] lAudioSourceList = gameObject.GetComponentsInChildren<AudioSource>();
				foreach (AudioSource lAudioSource in lAudioSourceList) {
					
					lAudioSource.Stop();
					lAudioSource.clip = null;
					
					pippiMouthAnimation.Stop();
				}
				
				if(oneIntroClick) {
					
					DestroyOldclockCreateNewClock();
					
					clockEngine.HideClockOnSideOffScreen();
					clockEngine.GoToOriginalPosition();
					oneIntroClick = false;
				}
			}
			
		}		
		//Outside of intro
		else {
			
			// Re-arms the one-time intro clock rebuild for the next intro.
			oneIntroClick = true;
			
			if(debugTimerText != null) {
				debugTimerText.text = "" + universalZTimer;
			}
			
			// Space makes a random character start a Z, but only when that character has fewer
			// than 4.
			if(Input.GetKeyDown(KeyCode.Space)) {
				
				
				if(players != null) { 
				
					// The int form of Random.Range excludes the upper bound, so the index runs
					// from 0 to childCount minus 1; the count check after it covers an empty
					// players object.
					int randomPlayerIndex = UnityEngine.Random.Range(0, players.transform.GetChildCount());
					
					if(players.transform.GetChildCount() != 0 && players.transform.GetChild(randomPlayerIndex).gameObject.GetComponent<StayAwakeCharacter>() != null && players.transform.GetChild(randomPlayerIndex).gameObject.GetComponent<StayAwakeCharacter>().AmountOfZas() < 4) {
						players.transform.GetChild(randomPlayerIndex).gameObject.GetComponent<StayAwakeCharacter>().Znarka();
					}
				}
			}
			
			// While play is on and no character has any Z, a random character is made to start
			// one, so a Z is always under way.
			if(!gameLostPhase && !IsThereAZ()) {
				
				if(players != null) { 
				
					int randomPlayerIndex = UnityEngine.Random.Range(0, players.transform.GetChildCount());
					players.transform.GetChild(randomPlayerIndex).gameObject.GetComponent<StayAwakeCharacter>().Znarka();
				}
			}
			
		}
		
		//Key for debugging the restart game routine
		if(Input.GetKeyDown(KeyCode.Return)) {
			
			// Return restarts from scratch in any phase, the intro included.
			ResetGameToJustStartedGamePhase();
			
		}
	}
	
	/// <summary>
	/// Returns false during the lost phase or without players; otherwise true as soon as one child
	/// reports a nonzero AmountOfZas.
	/// </summary>
	private bool IsThereAZ() {
		
		bool thereIsOneOrZ = false;
		
		if(!gameLostPhase && players != null) {
			
			for(int i = 0; i < players.transform.GetChildCount(); i++) {
				
				if(players.transform.GetChild(i).gameObject.GetComponent<StayAwakeCharacter>().AmountOfZas() != 0) {
					
					thereIsOneOrZ = true;
					break;
				}
			}
		}
		
		
		return thereIsOneOrZ;
	}


	/// <summary>
	/// Destroys every scene GameObject except those whose name contains ActionScreen, Fade,
	/// GameBackButton or Main Camera, the doNotDestroy objects and their descendants, and players
	/// with its descendants. Destroy runs at frame end, so the objects still exist when this
	/// returns.
	/// </summary>
	public void ResetGameToBeginANewGameRound() {
		
		ArrayList notToDestroy = new ArrayList();
		
		//Add all gameobject chosen to not destroy
		
		for(int i = 0; i < doNotDestroy.Length; i++) {
			notToDestroy.Add(doNotDestroy[i]);
		}
		
		//Get all game objects but system gameobjects
		UnityEngine.Object[] objects = FindSceneObjectsOfType(typeof(GameObject));
		
		//Loop away every game object that is not excluded
		foreach(UnityEngine.Object o in objects) {
			
			GameObject g = (GameObject) o;
			
			if(g.name.Contains("ActionScreen")) {
				continue;	
			}
			
			if(g.name.Contains("ActionScreen")) {
				continue;	
			}
			
			if(g.name.Contains("Fade")) {
				continue;	
			}

			if(g.name.Contains("GameBackButton")) {
				continue;	
			}
			
			if(g.name.Contains("Main Camera")) {
				continue;	
			}
			
			if(notToDestroy.Contains(g)) {
				continue;
			}
			
			if(g == players) {
				continue;	
			}
			
			// IsChildOf is true for the object itself and for any descendant, so everything under
			// players survives.
			if (g.transform.IsChildOf(players.transform)) {
				continue;	
			}
			
			// Set when g lies under any doNotDestroy entry; a single match spares it.
			bool tryThis = false;
			for(int i = 0; i < doNotDestroy.Length; i++) {
				if (g.transform.IsChildOf(doNotDestroy[i].transform)) {
					tryThis = true;
				}
			}
			
			if(!tryThis) {
				Destroy(g); 
			}
		}
		
		
	}	
	
	/// <summary>
	/// Same wipe as ResetGameToBeginANewGameRound, but players is not spared, so
	/// StartGameAfterFrame rebuilds the whole round.
	/// </summary>
	public void ResetGameToJustStartedGamePhase() {
		
		ArrayList notToDestroy = new ArrayList();
		
		//Add all gameobject chosen to not destroy
		
		for(int i = 0; i < doNotDestroy.Length; i++) {
			notToDestroy.Add(doNotDestroy[i]);
		}
		
		//Get all game objects but system gameobjects
		UnityEngine.Object[] objects = FindSceneObjectsOfType(typeof(GameObject));
		
		//Loop away every game object that is not excluded
		foreach(UnityEngine.Object o in objects) {
			
			GameObject g = (GameObject) o;
			
			if(g.name.Contains("ActionScreen")) {
				continue;	
			}
			
			if(g.name.Contains("ActionScreen")) {
				continue;	
			}
			
			if(g.name.Contains("Fade")) {
				continue;	
			}

			if(g.name.Contains("GameBackButton")) {
				continue;	
			}
			
			if(g.name.Contains("Main Camera")) {
				continue;	
			}
			
			if(notToDestroy.Contains(g)) {
				continue;
			}
			

			
			bool tryThis = false;
			for(int i = 0; i < doNotDestroy.Length; i++) {
				if (g.transform.IsChildOf(doNotDestroy[i].transform)) {
					tryThis = true;
				}
			}
			
			if(!tryThis) {
				Destroy(g); 
			}
		}
		
		StartCoroutine(StartGameAfterFrame());
		
	}	
	
	/// <summary>
	/// Waits until the frame's deferred Destroy calls have run before SetupScriptReferences looks
	/// up PlayButton and ReplayButton by name and builds new players and a clock. After one more
	/// frame the clock is restarted at 10.
	/// </summary>
	private IEnumerator StartGameAfterFrame() {
		
		yield return new WaitForEndOfFrame();
		
		SetupScriptReferences();
		SetupDebugTimer();
		
		StartGame();
		
		yield return new WaitForEndOfFrame();
		
		gameClock.GetComponent<ClockEngine>().RestartClockEngine(10);
		
	}
	
	/// <summary>
	/// Sums zClicks over children that carry a StayAwakeCharacter; children without it add nothing.
	/// </summary>
	private int CountZClicks() {
		
		int zClicks = 0;
		
		for(int i = 0; i < players.transform.GetChildCount(); i++) {
			
			if(players.transform.GetChild(i).gameObject.GetComponent<StayAwakeCharacter>() != null) {
				
				zClicks += players.transform.GetChild(i).gameObject.GetComponent<StayAwakeCharacter>().zClicks;
			
			}
		}
		
		return zClicks;
	}
	
	/// <summary>
	/// Both timers fall by the step length each FixedUpdate with no clamp, so they go negative.
	/// </summary>
	private void TickTimeLogic() {
		
		timer -= Time.deltaTime;
		
		universalZTimer -= Time.deltaTime;
	}
	
	private void ResetTimeLogic() {
		
		DependingOnZClicks();
		
	}
	
	
	/// <summary>
	/// Sets universalZTimer from the total zClicks: 10 when there are none, else 15 divided by the
	/// total. For example, 3 clicks give 5 s and 30 clicks give 0.5 s.
	/// </summary>
	private void DependingOnZClicks() {
		
		int zClicks = 0;
			
		if(players != null) {
			for(int i = 0; i < players.transform.GetChildCount(); i++) {
				
				GameObject g = players.transform.GetChild(i).gameObject;
				
				zClicks += g.GetComponent<StayAwakeCharacter>().zClicks;
			}
		}
		
		if(zClicks == 0) {
			
			universalZTimer = 10;
			
		}
		else {
			
			universalZTimer = 1f * (15f / zClicks);
		}
	}
	
	
	private void MetaGameLogic() {

		TickTimeLogic();
		
		
	}
	
	/// <summary>
	/// True means the next intro play press, or the hidden play button, may rebuild the clock.
	/// </summary>
	private bool oneIntroClick = true;
	/// <summary>
	/// Base value for each character's timeBeforeZ before the random extra is added.
	/// </summary>
	private float timerLegacy = 10f;
	
	/// <summary>
	/// Each call draws a float from 0 to 7 inclusive and adds it to 10, so a draw of 3.5 gives
	/// timeBeforeZ 13.5. The child must already carry StayAwakeCharacter.
	/// </summary>
	private void SetTimerOnObjectDeppendingOnMetaLogic(GameObject g) {
		
		float temporaryTimerWithRandom = timerLegacy;
		
		temporaryTimerWithRandom += UnityEngine.Random.Range(0f, 7f);
		
		g.GetComponent<StayAwakeCharacter>().timeBeforeZ = temporaryTimerWithRandom;
		
	}
	
	/// <summary>
	/// Subtracts tickTime from timeBeforeZ on every child that has a StayAwakeCharacter.
	/// </summary>
	private void TickZtime(float tickTime) {
		
		for(int i = 0; i < players.transform.GetChildCount(); i++) {
			if(players.transform.GetChild(i).gameObject.GetComponent<StayAwakeCharacter>() != null) {
				players.transform.GetChild(i).gameObject.GetComponent<StayAwakeCharacter>().timeBeforeZ -= tickTime;
			}
		}
	}
	
	/// <summary>
	/// Starts from the sentinel -7777.7, so any character with a higher timer is taken. On ties the
	/// first child wins, and null comes back when no child carries the script.
	/// </summary>
	private GameObject GetHighestTimerObject() {
		
		float highestZtime = -7777.7f;
		
		GameObject highestTimerObject = null;
		
		for(int i = 0; i < players.transform.GetChildCount(); i++) {
			
			if(players.transform.GetChild(i).gameObject.GetComponent<StayAwakeCharacter>() != null && players.transform.GetChild(i).gameObject.GetComponent<StayAwakeCharacter>().timeBeforeZ > highestZtime) {
				highestZtime = players.transform.GetChild(i).gameObject.GetComponent<StayAwakeCharacter>().timeBeforeZ;
				highestTimerObject = players.transform.GetChild(i).gameObject;
			}
		}
		
		return highestTimerObject;
	}
	
	/// <summary>
	/// True when at least one character's timeBeforeZ is strictly below zero; exactly 0 does not
	/// count.
	/// </summary>
	private bool IsZTimeZero() {
		
		bool metaRuleReady = false;
		
		for(int i = 0; i < players.transform.GetChildCount(); i++) {
			
			if(players.transform.GetChild(i).gameObject.GetComponent<StayAwakeCharacter>() != null && players.transform.GetChild(i).gameObject.GetComponent<StayAwakeCharacter>().timeBeforeZ < 0) {
				
				metaRuleReady = true;
				
			}		
		}
		
		return metaRuleReady;
	}
	
	/// <summary>
	/// Returns the last child whose timeBeforeZ is below zero, and logs null when there is none.
	/// </summary>
	private GameObject GetZeroZTimeObject() {
			
		GameObject metaRuleReady = null;
		
		for(int i = 0; i < players.transform.GetChildCount(); i++) {
			
			if(players.transform.GetChild(i).gameObject.GetComponent<StayAwakeCharacter>() != null && players.transform.GetChild(i).gameObject.GetComponent<StayAwakeCharacter>().timeBeforeZ < 0) {
				
				metaRuleReady = players.transform.GetChild(i).gameObject;
				
			}		
		}
		
		if(metaRuleReady == null) {
			Debug.Log("null");
		}
		
		return metaRuleReady;
	}
	
	public int GetTotalAmountOfZClicks() {
		int zClicks = 0;
		
		for(int i = 0; i < players.transform.GetChildCount(); i++) {
			
			GameObject g = players.transform.GetChild(i).gameObject;
			
			if(g.GetComponent<StayAwakeCharacter>() != null) {
				zClicks += g.GetComponent<StayAwakeCharacter>().zClicks;
			}
		}

		
		return zClicks;
	}
	
	/// <summary>
	/// Finds the lowest zClicks, using 7777 as the starting bound. Ties keep the earlier child, and
	/// null comes back when no child has the script or all have 7777 or more.
	/// </summary>
	private GameObject GetLowestZClickObject() {
		
		GameObject lowestZClickObject = null;		
		int lowestZClickInt = 7777;
		
		for(int i = 0; i < players.transform.GetChildCount(); i++) {
			
			GameObject g = players.transform.GetChild(i).gameObject;
			
			if(g.GetComponent<StayAwakeCharacter>() != null) {
				
				if(g.GetComponent<StayAwakeCharacter>().zClicks < lowestZClickInt) {
					
					lowestZClickInt = g.GetComponent<StayAwakeCharacter>().zClicks;
					
					lowestZClickObject = g;
				}						
			}

		}
	
		return lowestZClickObject;
	}
	
	/// <summary>
	/// Makes one random pick and returns null if that child lacks StayAwakeCharacter; it does not
	/// retry.
	/// </summary>
	private GameObject RandomPlayer() {
	
		GameObject randomPlayer = null;
		
		int startingPoint = UnityEngine.Random.Range(0, players.transform.GetChildCount());
		
		if(players.transform.GetChild(startingPoint).gameObject.GetComponent<StayAwakeCharacter>() != null) {
			
			randomPlayer = players.transform.GetChild(startingPoint).gameObject;
			
		}
			
		return randomPlayer;
	}
	
	/// <summary>
	/// The first pass takes a random child; later passes switch to the current child whenever the
	/// held one has more Zs, so child 0 is weighed only when it is the random pick. Example: with
	/// Zs 2, 0, 3 and random pick 2, it switches to child 1 and stays there.
	/// </summary>
	private GameObject GetPlayerDependingOnGameRules() {
		
		GameObject _IsPlayerGameLostPhase = null;
		
		if(players != null) {
			
			for(int i = 0; i < players.transform.GetChildCount(); i++) {
					
				GameObject g = players.transform.GetChild(i).gameObject;
				
				if(_IsPlayerGameLostPhase == null) {
					
					int randomPlayerStartIndex = UnityEngine.Random.Range(0, players.transform.GetChildCount());
					
					_IsPlayerGameLostPhase = players.transform.GetChild(randomPlayerStartIndex).gameObject;
				}
				else if(_IsPlayerGameLostPhase.GetComponent<StayAwakeCharacter>().AmountOfZas() > g.GetComponent<StayAwakeCharacter>().AmountOfZas()) {
					
					_IsPlayerGameLostPhase = g;
					
				}
			}
		}
		
		return _IsPlayerGameLostPhase;
	}
	
	/// <summary>
	/// Like RandomPlayer, but starts a Z on the pick instead of returning it; nothing happens if
	/// the pick lacks the script.
	/// </summary>
	private void RandomPlayerToZnark() {
		
		int startingPoint = UnityEngine.Random.Range(0, players.transform.GetChildCount());
		
		if(players.transform.GetChild(startingPoint).gameObject.GetComponent<StayAwakeCharacter>() != null) {

			players.transform.GetChild(startingPoint).gameObject.GetComponent<StayAwakeCharacter>().Znarka();
			
		}
	}
	
	/// <summary>
	/// Both overloads fetch the GeneralSoundPlayer with GetComponent on each call instead of using
	/// gsp; the string form resolves the clip through Localizer first.
	/// </summary>
	public void PlaySound(string _str) {

		gameObject.GetComponent<GeneralSoundPlayer>().Play(Localizer.GetSound(_str), 1f, 1f);
	}
	
	public void PlaySound(AudioClip ac) {
		
		gameObject.GetComponent<GeneralSoundPlayer>().Play(ac, 1f, 1f);
	}
	
	/// <summary>
	/// Set by GameLost and WinningConclusion, cleared by CallBackFromClockStartGame. While true,
	/// Update starts no automatic Zs and IsThereAZ returns false.
	/// </summary>
	private bool gameLostPhase = false;
	
	
	/// <summary>
	/// Stops the clock sound and all audio under this object before playing the losing clip with
	/// the mouth animation, so nothing plays over it.
	/// </summary>
	public void GameLost() {
		
		clockEngine.clockSounds.StopClock();	
		
		AudioSource[] lAudioSourceList2 = gameObject.GetComponentsInChildren<AudioSource>();
		foreach (AudioSource lAudioSource in lAudioSourceList2) {
			
			lAudioSource.Stop();
			lAudioSource.clip = null;
			
		}
		
		gameLostPhase = true;
		Debug.Log("Game Lost");
		
		AudioClip ac = Localizer.GetSound("015_07");
		
		gsp.Play(ac, 1f, 1f);
		
		StartCoroutine(PlayPippiSpeak(ac.length));
		
		//Make all players without the script and locked in the same position
		
		GameObject g = GameObject.Find("AnnikaSleeping");
		// Moving the sleeping characters under players puts them inside the search done by
		// RemoveAllStayAwakeCharacterScriptsInThis.
		g.transform.parent = players.transform;
		
		g = GameObject.Find("TommySleeping");
		
		if(g != null) {
			g.transform.parent = players.transform;
		}
		
		g = GameObject.Find("PippiSleeping");
		
		if(g != null) {
			g.transform.parent = players.transform;
		}
		
		g = GameObject.Find("HerrNilssonSleeping");
		
		if(g != null) {
			g.transform.parent = players.transform;
		}
		
		RemoveAllStayAwakeCharacterScriptsInThis(players);
		

	}
	
	/// <summary>
	/// Destroys only the StayAwakeCharacter components, leaving the characters in place, but
	/// destroys the whole objects that hold StayAwakeZScript, ZsviktPosition or Zsvikt.
	/// </summary>
	private void RemoveAllStayAwakeCharacterScriptsInThis(GameObject g) {										
		
		//Remove all scripts that have anything to do with the game
		StayAwakeCharacter[] sacs = g.GetComponentsInChildren<StayAwakeCharacter>();
		
		foreach(StayAwakeCharacter sac in sacs) {
			Destroy(sac);
		}
		
		//Also destroy the z outbreak scripts and jumping object scripts, that is the names StayAwakeZScript and ZsviktPosition
		
		//Because slow computers can start so many Z at once, destroy all StayAwakeZScripts first
		StayAwakeZScript[] ss = g.GetComponentsInChildren<StayAwakeZScript>();
		
		foreach(StayAwakeZScript s in ss) {
			Destroy(s.gameObject);
		}
		
		ZsviktPosition[] zps = g.GetComponentsInChildren<ZsviktPosition>();
		
		foreach(ZsviktPosition zp in zps) {
			Destroy(zp.gameObject);
		}
		
		//Destroy all Zsvikts for speedy efficiency
		Zsvikt[] zs = g.GetComponentsInChildren<Zsvikt>();
		
		foreach(Zsvikt z in zs) {
			Destroy(z.gameObject);
		}
		
	}
		
	/// <summary>
	/// Animates the button in over 2 s and enables its colliders; OnClicked still ignores it until
	/// its renderer is enabled.
	/// </summary>
	public void ShowReplayButton() {
		replayButton.GetComponent<GeneralRoundButton>().AnimateShow(0f, 2f);
		
		foreach(Collider c in replayButton.GetComponentsInChildren<Collider>()) {
			
			c.enabled = true;
			
		}
		
	}
	
	/// <summary>
	/// Repeats GameLost's reparenting and script removal, but the sounds and the clock's exit come
	/// from WinningConclusion.
	/// </summary>
	public void GameWon() {
		
		clockEngine.clockSounds.StopClock();	
		
		WinningConclusion();
		
		//Make all players without the script and locked in the same position
		
		GameObject g = GameObject.Find("AnnikaSleeping");
		g.transform.parent = players.transform;
		
		g = GameObject.Find("TommySleeping");
		
		if(g != null) {
			g.transform.parent = players.transform;
		}
		
		g = GameObject.Find("PippiSleeping");
		
		if(g != null) {
			g.transform.parent = players.transform;
		}
		
		g = GameObject.Find("HerrNilssonSleeping");
		
		if(g != null) {
			g.transform.parent = players.transform;
		}
		
		RemoveAllStayAwakeCharacterScriptsInThis(players);
	
	}
	
	
	/// <summary>
	/// Waits delay seconds, then plays the outro clip with the mouth animation.
	/// </summary>
	private IEnumerator PlayWinningOutro(AudioClip ac, float delay) {
		
		yield return new WaitForSeconds(delay);
		
			gsp.Play(ac, 1f, 1f);
			
			StartCoroutine(PlayPippiSpeak(ac.length));
		
	}
	
	/// <summary>
	/// Chooses the clock explosion and clip by how many children players has. With 4 it plays
	/// 015_04; with 3 or any other count it plays 015_06 when pippiIsAsleep and 015_05 otherwise.
	/// Each clip follows a 4 s pause, while the rooster effect plays at once.
	/// </summary>
	private void WinningConclusion() {
		
		if(players != null) {
			
			AudioSource[] lAudioSourceList2 = gameObject.GetComponentsInChildren<AudioSource>();
			foreach (AudioSource lAudioSource in lAudioSourceList2) {
				
				lAudioSource.Stop();
				lAudioSource.clip = null;
				
			}
			
			float playerOutroSpeechPauseTimer = 0f;
			
			//Play sound
			AudioSource.PlayClipAtPoint(SFX.GetSFX("UnlocalizedSounds/Effects/Morning_rooster"), Vector3.zero);
			
			//Different for 4, 3 or fewer players
			AudioClip ac;
			
			if(players.transform.GetChildCount() == 4) {
				
				playerOutroSpeechPauseTimer = 4f;
				
				clockEngine.GetToTheCenterOfTheScreenAndExplode(4);
				
				ac = Localizer.GetSound("015_04");
				
			}
			else if(players.transform.GetChildCount() == 3) {
				
				playerOutroSpeechPauseTimer = 4f;
				
				clockEngine.GetToTheCenterOfTheScreenAndExplode(3);
				
				ac = null;
				if(pippiIsAsleep) {
					ac = Localizer.GetSound("015_06");
				}
				else {
					ac = Localizer.GetSound("015_05");
				}

			}
			else {
				playerOutroSpeechPauseTimer = 4f;
				
				clockEngine.GetToTheCenterOfTheScreenAndExplode(2);
				
				ac = null;
				if(pippiIsAsleep) {
					ac = Localizer.GetSound("015_06");
				}
				else {
					ac = Localizer.GetSound("015_05");
				}
				
			}
			
			pippiIsAsleep = false;
			
			if(ac != null) {
				StartCoroutine(PlayWinningOutro(ac, playerOutroSpeechPauseTimer));		
			}
		}
		
		// Set even when players is null, which halts automatic Zs. The replay colliders are
		// enabled here, but the button stays hidden until ShowReplayButton.
		gameLostPhase = true;
		
		//Show reset button

		foreach(Collider c in replayButton.GetComponentsInChildren<Collider>()) {
			
			c.enabled = true;
			
		}
		
	}
	
	/// <summary>
	/// Waits 4 s, then wipes and restarts the whole round.
	/// </summary>
	private IEnumerator WaitAndStartGame() {
		
		yield return new WaitForSeconds(4f);
		
		ResetGameToJustStartedGamePhase();
		
	}
	
	/// <summary>
	/// Unity's overloaded equality treats an already destroyed object as null, so such objects are
	/// skipped too.
	/// </summary>
	private void DestroyGameObjectIfNotNull(GameObject g) {
		if(g != null)
		Destroy(g);
	}
	

}
