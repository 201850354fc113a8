/*
 * Runs the juggling minigame from the main camera, where JuggleHerrN looks it up. It sets stronger
 * gravity, plays an intro line and waits for a click on PlayButton, then tracks juggle objects and
 * score until four are lost. juggleObjectHistory holds objects in play; AddToJuggleObjectHistory
 * and IndicateThisGameObjectDestroy keep the score plate's multiplier equal to its non-null
 * entries. The fourth loss saves a better score, updates the high-score plate, shows the replay
 * button and plays a random outro. LateUpdate restarts a finished round after one second once the
 * replay button's renderer is off; OnDestroy restores gravity and unsubscribes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class JuggleMain : MonoBehaviour 
{
	public GameObject juggleScoreCounter;
	public GameObject juggleScoreIndicatorPrefab;
	public GameObject juggleDestroyIndicatorPrefab;
	public GameObject juggleHighestJuggleObjectScore;
	public GameObject juggleRestartButton;
	public	GameObject	porsalineCounterPrefab;
	private	GameObject	porsalineCounter;
	/// <summary>
	/// Running total shown as the score: each click adds the plate's current multiplier.
	/// </summary>
	int clickCounter				=	0;
	int score						=	0;
	Vector3 defaultGravity; 
	/// <summary>
	/// Losses 1 to 3 each remove one counter child; the fourth ends the round.
	/// </summary>
	int numberOfJuggleObjectsDestroyed		=	0;
	public bool gameOver			=	false;
	ArrayList	destroyedJuggleObjects;
	public ArrayList	juggleObjectHistory;
	int highestJuggleCount			=	0;
	ScorePlate scorePlate;
	HighScorePlate highScorePlate;
	GameObject playButton;
	GameObject replayButton;
	GameObject pippi;
	GeneralSoundPlayer gsp;
	private bool intro = true;
	private bool sayAreYouReady = true;
	public exSpriteAnimation pippiIntro;
	/// <summary>
	/// Set after a held press misses PlayButton, so one press raycasts only once.
	/// </summary>
	bool	clicklean;
	
	public bool GetYouReady()
	{
		return sayAreYouReady;
	}
	
	public void SetAreYouReady(bool boolean)
	{
		sayAreYouReady = boolean;
	}	
	
	void Awake()
	{
		SetupScriptReferences();
		SetupPhysics();
	}
	
	void Start()
	{
		StartCoroutine(PlayIntroSound());
	}
	
	IEnumerator PlayIntroSound()
	{
		AudioClip ac;
		
		ac	=	Localizer.GetSound("021_00");
		yield return	new	WaitForEndOfFrame();
		pippiIntro	=	GameObject.Find("Pippi").GetComponent<Character>().mouthAnim;
		pippiIntro.Play("SpeakSprite");		
		gsp.Play(ac, 1.0f, 1.0f);
		StartCoroutine( StopIntro(pippiIntro, ac));
	}
	
	IEnumerator	StopIntro(exSpriteAnimation exs, AudioClip	ac)
	{
		// Stops the mouth animation when the clip's length has elapsed.
		yield return	new	WaitForSeconds(ac.length);
		exs.Stop();
	}
	
	int LoadHighScore()
	{
		// GetInt returns 0 when no score has been saved yet.
		return PlayerPrefs.GetInt("Juggle");
	}
	
	public static void	ResetHighScore()
	{
		PlayerPrefs.DeleteKey("Juggle");
	}
	
	void SetupScriptReferences()
	{
		gsp	=	this.gameObject.AddComponent<GeneralSoundPlayer>();
		// Created in Awake so other objects can register during their own Start.
		juggleObjectHistory					=	new ArrayList();
		destroyedJuggleObjects				=	new ArrayList();
		playButton							=	GameObject.Find("PlayButton").gameObject;
		playButton.GetComponent<GeneralRoundButton>().Enable();
		pippi		=	GameObject.Find("Pippi");
		scorePlate = GameObject.Find("Score").GetComponent<ScorePlate>();
		highScorePlate = GameObject.Find("HighScore").GetComponent<HighScorePlate>();
		// The plate keeps its own copy of the best score under a string key, beside the int "Juggle".
		highScorePlate.Init("JuggleHighScore");
		replayButton = GameObject.Find("ReplayButton");

		InputListener	il	=	Camera.main.GetComponent<InputListener>();
		if(il==null)
		{
			Camera.main.gameObject.AddComponent<InputListener>();
		}
		int test = 0;
		test += LoadHighScore();
		highScorePlate.TrySetHighScore(test);
		highScorePlate.Show(0.5f);
		InputManager.Instance.ThrowMouseEvent += new InputManager.MouseEventHandler(OnClicked);
		
		// Stays true through the intro until PlayButton is clicked.
		gameOver = true;
	}
	
	void OnClicked(GameObject _gameObject,MouseEventType _mouseEventType,ButtonType _buttonType, RaycastHit _raycastHit)
	{
		if(replayButton==_gameObject&&_mouseEventType==MouseEventType.IsClicked&&replayButton.renderer.enabled&&gameOver&&!restartLock)
		{}
	}
	
	void LateUpdate()
	{
		// restartLock stops a new restart coroutine from starting every frame during the
		// one-second wait.
		if(!intro&&gameOver&&!restartLock&&!replayButton.renderer.enabled)
		{
			StartCoroutine(WaitForSecondsThenREstart(1f));
			highScorePlate.Hide(0.5f);
		}
	}
	
	void SetupPhysics()
	{
		defaultGravity	=	Physics.gravity;
		// Replaced for this minigame only; defaultGravity holds the old value for OnDestroy.
		Physics.gravity	=	new Vector3(0,-600,0);
	}
	public void AddToJuggleObjectHistory(GameObject g)
	{
		juggleObjectHistory.Add(g);
		int porsalineOnStage	=	PorsalineOnStage(); 
		
		if(porsalineOnStage > highestJuggleCount)
		{
			highestJuggleCount	=	porsalineOnStage;
		}
		scorePlate.SetMultiplier(porsalineOnStage);
	}
	
	int PorsalineOnStage()
	{
		int porsalineOnStage	=	0; 
		for(int i	=	0; i < juggleObjectHistory.Count; i++)
		{
			// Destroyed Unity objects compare equal to null, so removed juggle objects are not
			// counted.
			GameObject obj		=	(GameObject)juggleObjectHistory[i];
			if(obj!=null)
			{
				porsalineOnStage = porsalineOnStage + 1;
			}
		}
		return porsalineOnStage;
	}
	
	public void AddToClickCounter()
	{
		clickCounter	+=	scorePlate.GetMultiplier();
		scorePlate.SetScore(clickCounter);
	}
	
	public void AddToScore(int n)
	{
		score		+=	n;
		juggleScoreCounter.GetComponent<JuggleScoreCounter>().ChangeScore(score);
	}
	public void IndicateThisGameObjectDestroy(Vector3 indicationPosition, GameObject g)
	{
		numberOfJuggleObjectsDestroyed ++;
		juggleObjectHistory.Remove(g);
		scorePlate.SetMultiplier(PorsalineOnStage());
		// Losses 1 to 3 destroy the counter children named "1", "2" and "3".
		if(numberOfJuggleObjectsDestroyed < 4)
		{
			Destroy(porsalineCounter.transform.FindChild("" + numberOfJuggleObjectsDestroyed).gameObject);
		}
		else if(numberOfJuggleObjectsDestroyed == 4)
		{
			Destroy(porsalineCounter);
			gameOver					=	true;
			scorePlate.ResetMultiplier();
			if(scorePlate.GetScore() > LoadHighScore())
			{
				PlayerPrefs.SetInt("Juggle", scorePlate.GetScore());
			}
			if(highScorePlate.TrySetHighScore(scorePlate.GetScore()))
			{
				pippi.transform.FindChild("Body").gameObject.animation.Play("HappyJump");
				highScorePlate.ShowAndStarEmit();
			}
			else
			{
				pippi.transform.FindChild("Body").gameObject.animation.Play("HappyJump");
				highScorePlate.Show(0.5f);
			}
			replayButton.GetComponent<GeneralRoundButton>().AnimateShow(0,2.0f);
			// The integer overload excludes 4, so rnd is 1, 2 or 3.
			int	rnd	=	Random.Range(1,4);		
			
			AudioClip	pippiOutro	=	null;			
			if(rnd == 1)
			{
				pippiOutro	=	Localizer.GetSound("021_02_1");
			}
			else if(rnd == 2)
			{
				pippiOutro	=	Localizer.GetSound("021_02_2");
			}
			else
			{
				pippiOutro	=	Localizer.GetSound("021_02_3");
			}
			
			
			gsp.Play(pippiOutro, 1.0f,1.0f);
			
			
			StartCoroutine( StopIntro(pippiIntro, pippiOutro));
			// Empties the list so JuggleHerrN no longer finds targets after the round.
			juggleObjectHistory.Clear();
		}
		else
		{
			gameOver					=	true;
		}
	}
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.H))
		{
			highScorePlate.ShowAndStarEmit();
		}
		if(Input.GetKeyDown(KeyCode.G))
		{
			highScorePlate.Hide(0.5f);
		}
		if(Input.GetKeyDown(KeyCode.Return))
		{
			RestartGame();
		}
		if(Input.GetKeyDown(KeyCode.Space))
		{
			scorePlate.ResetMultiplier();
		}
		
		if(intro)
		{
			if(Input.GetMouseButton(0))
			{
				if(!clicklean)
				{
					// Casts from the cursor up to 1000 units and checks every hit for PlayButton.
					RaycastHit[] hits = Physics.RaycastAll (Camera.main.ScreenPointToRay(Input.mousePosition), 1000);
					foreach(RaycastHit hit in hits)
					{
						if(hit.collider.gameObject.name.Contains("PlayButton"))
						{
							porsalineCounter = (GameObject) Instantiate(porsalineCounterPrefab);
							porsalineCounter.AddComponent<JugglePorsalineCounter>();
							highScorePlate.Hide(0.5f);
							intro = false;
							gameOver = false;
							// Silences and clears child audio sources so the intro line stops at
							// once.
							AudioSource[] aSources = gameObject.GetComponentsInChildren<AudioSource>();
							foreach(AudioSource ass in aSources)
							{
								ass.Stop();
								ass.clip = null;
							}
							pippiIntro.Stop();
							return;
						}
					}
					clicklean = true;
				}
			}
			else
			{
				clicklean = false;
			}
		}
		
	}
	bool	restartLock	=	false;
	IEnumerator WaitForSecondsThenREstart(float t)
	{
		restartLock	=	true;
		// The new counter stays invisible until RestartGame adds JugglePorsalineCounter to it.
		porsalineCounter = (GameObject) Instantiate(porsalineCounterPrefab);
		Renderer[] rends = porsalineCounter.GetComponentsInChildren<Renderer>();
		foreach(Renderer rend in rends)
		{
			rend.enabled = false;
		}
		yield return new WaitForSeconds(t);
		RestartGame();
		restartLock	=	false;
	}
	
	public void RestartGame()
	{
		for(int	i	=	0; i < destroyedJuggleObjects.Count; i++)
		{
			GameObject	destroyedObject	=	(GameObject)destroyedJuggleObjects[i];
			Destroy(destroyedObject);
		}
		
		numberOfJuggleObjectsDestroyed	=	0;
		destroyedJuggleObjects			=	new ArrayList();
		juggleObjectHistory				=	new ArrayList();
		clickCounter					=	0;
		score							=	0;
		scorePlate.Reset();
		gameOver						=	false;
		
		// Relies on porsalineCounter having been created by the PlayButton click or by
		// WaitForSecondsThenREstart.
		porsalineCounter.AddComponent<JugglePorsalineCounter>();
		sayAreYouReady = true;
	}
	
	protected void	OnDestroy()
	{
		// A new delegate for the same method and target compares equal, so this removes the
		// handler added in SetupScriptReferences.
		InputManager.Instance.ThrowMouseEvent -= new InputManager.MouseEventHandler(OnClicked);
		SetupDefaultPhysics();
	}
	
	void SetupDefaultPhysics()
	{
		Physics.gravity	=	defaultGravity;
	}
}
