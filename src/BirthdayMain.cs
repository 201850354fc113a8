/*
 * Runs the birthday catching game. Start gathers scene objects, raises gravity and plays an intro.
 * The first touch stops the intro and starts CreateObejct, which spawns sweets at a shrinking
 * interval. Sweets report back through PlayGetSound, IncreaseScore, the Eaten methods and
 * GameOver; GameOver stops spawning, drops the remaining sweets, records a high score and later
 * shows the replay button. A replay tap resets the score and flags so the same spawn loop resumes,
 * and OnDestroy undoes the gravity change and the touch subscription.
 */
using UnityEngine;
using System.Collections;

public class BirthdayMain : MonoBehaviour 
{
	//Constants
	private float timeToNextFallingOriginal = 0.55f;

	//Member variables
	public GameObject birthdayFallingPrefab;
	
	private GameObject silverPlate;
	private ScorePlate birthdayScore;
	private HighScorePlate birthdayHighScore;
	private BirthdayPippi birthdayPippiScript;
	
	private GameObject favoriteObjects;
	private GameObject otherObjects;

	private GeneralRoundButton replayButton;
	private GeneralSoundPlayer generalSoundPlayerScript;
	
	private  AudioClip[] badGetSound;
	private  AudioClip[] goodGetSound;
	private  AudioClip[] favoriteGetSound;

	private  AudioClip[] introSpeech;

	/// <summary>
	/// True while a bonus sweet is on screen; BirthdayFalling sets and clears it.
	/// </summary>
	[HideInInspector] public bool bonusActive = false;
	/// <summary>
	/// True during the 10 seconds of bonus time after a bonus sweet is eaten.
	/// </summary>
	[HideInInspector] public bool bonusTimeActive = false;
	

	/// <summary>
	/// Gates spawning only; the CreateObejct loop keeps waiting while it is false.
	/// </summary>
	public bool createObjects = true;
	private bool introIsPlaying = true;
    
	private Vector3 originalPhysics;

	private float timeToNextFalling = 0.0f;
	
	private void Awake()
	{
		LoadReactionSounds();
	}
	
	private void Start()
	{ 
		generalSoundPlayerScript = GameObject.Find("Main Camera").GetComponent<GeneralSoundPlayer>();

		favoriteObjects = transform.FindChild("FavoriteObjects").gameObject;
		otherObjects = transform.FindChild("OtherObjects").gameObject;
		
		silverPlate = GameObject.Find("SilverPlate");
		replayButton = GameObject.Find("ReplayButton").GetComponent<GeneralRoundButton>();
		birthdayScore = GameObject.Find("Score").GetComponent<ScorePlate>();
		birthdayHighScore = GameObject.Find("HighScore").GetComponent<HighScorePlate>();

		birthdayPippiScript = GameObject.Find("BirthdayMain/PippiHead").GetComponent<BirthdayPippi>();
		print(birthdayPippiScript);
		birthdayPippiScript.SetMovable(true);
		
		introSpeech = new AudioClip[1];
		introSpeech[0] = Localizer.GetSound("007_00");
		
		// The old gravity is kept so OnDestroy can restore it. The new value applies to every
		// rigidbody, including the confetti pieces.
		originalPhysics = Physics.gravity;
		Physics.gravity = new Vector3(0, -600, 0);
		TouchManager.Instance.BeganTouchEvent += OnClicked;

		timeToNextFalling = timeToNextFallingOriginal;

		birthdayHighScore.Init("BirthdayScore");

		birthdayHighScore.Show(0.5f);

		// Started by name so that OnClicked can stop it with StopCoroutine("PlayIntro").
		StartCoroutine("PlayIntro");
	}

	private void LoadReactionSounds()
	{
		badGetSound = new AudioClip[6];
		badGetSound[0] = Guttural.GetGuttural("PIPPI_Aou_1", false);
		badGetSound[1] = Guttural.GetGuttural("PIPPI_Aou_2", false);
		badGetSound[2] = Guttural.GetGuttural("PIPPI_Aou_3", false);
		badGetSound[3] = Guttural.GetGuttural("PIPPI_Aou_4", false);
		badGetSound[4] = Guttural.GetGuttural("PIPPI_Aou_5", false);
		badGetSound[5] = Guttural.GetGuttural("PIPPI_Aou_6", false);
		
		goodGetSound = new AudioClip[4];
		goodGetSound[0] = Guttural.GetGuttural("PIPPI_Mums_1", false);
		goodGetSound[1] = Guttural.GetGuttural("PIPPI_Mums_2", false);
		goodGetSound[2] = Guttural.GetGuttural("PIPPI_Mums_3", false);
		goodGetSound[3] = Guttural.GetGuttural("PIPPI_Mums_4", false);
		
		favoriteGetSound = new AudioClip[6];
		favoriteGetSound[0] = Guttural.GetGuttural("PIPPI_hahaa_0", false);
		favoriteGetSound[1] = Guttural.GetGuttural("PIPPI_hahaa_1", false);
		favoriteGetSound[2] = Guttural.GetGuttural("PIPPI_Hurra_0", false);
		favoriteGetSound[3] = Guttural.GetGuttural("PIPPI_Hurra_1", false);
		favoriteGetSound[4] = Guttural.GetGuttural("PIPPI_Jippie", false);
		favoriteGetSound[5] = Guttural.GetGuttural("PIPPI_Tjohoo", false);
	}
	
	private IEnumerator PlayIntro()
	{
		yield return new WaitForSeconds(1.0f);
		birthdayPippiScript.AnimateMouth(true);
		// Waits for the speech's full length, which PlayClip returns.
		yield return new WaitForSeconds(PlayClip(introSpeech[0]));
		StopIntro();
	}

	public float PlayClip(AudioClip clip)
	{
		GameController.PlaySoundInterruptable(clip);
		return clip.length;
	}
	
	private void OnClicked(GenericTouch[] _genericTouches)
	{
		// Only the first touch runs this block. It also starts the one spawn loop, which then runs
		// for the rest of the scene.
		if(introIsPlaying)
		{
			StopIntro();
			introIsPlaying = false;

			GameObject.Find("IpadInstructionsPosition").SetActiveRecursively(false);

			StopCoroutine("PlayIntro");
			StartCoroutine(CreateObejct());
		}

		for(int i=0; i < _genericTouches.Length; i++)
		{
			if(_genericTouches[i].phase == TouchPhase.Began)
			{
				GameObject hit = RaycastMagic.Instance.RaycastScene(_genericTouches[i]);
				if(replayButton.gameObject == hit && replayButton.renderer.enabled)
				{
					// Counts only while the button shows, which is after ShowReplay's wait.
					StopCoroutine("ShowReplay");
					
					// Replay clears the bonus flag and restarts spawning; GameOver has already
					// reset the spawn interval.
					SetBonusActive(false);
					birthdayPippiScript.SetMovable(true);
					createObjects = true;
					birthdayScore.Reset();
					birthdayHighScore.Hide(0.5f);
					break;
				}
			}
		}
	}
	
	private IEnumerator BonusTime()
	{
		bonusTimeActive = true;
		birthdayScore.SetMultiplier(2);
		// Keeps the multiplier at 2 for 10 seconds, then ends through BonusTimeOver.
		yield return new WaitForSeconds(10);
		BonusTimeOver();
	}
	
	/// <summary>
	/// OnDestroy passes _noReset as true, so the score plate is left untouched then.
	/// </summary>
	private void BonusTimeOver(bool _noReset = false)
	{
		StopCoroutine("BonusTime");
		bonusTimeActive = false;
		if(!_noReset)
		{
			birthdayScore.SetMultiplier(0);
		}
	}

	private IEnumerator CreateObejct()
	{
		birthdayHighScore.Hide(0.5f);
		while(true)
		{
			// The wait varies by up to 0.1 s, so an interval of 0.55 gives waits of 0.45 to 0.65
			// s.
			yield return new WaitForSeconds(timeToNextFalling + Random.Range(-0.1f, 0.1f));
			if(createObjects)
			{
				// Each spawn takes 0.01 off while the interval is above 0.16, so from 0.55 it
				// bottoms out near 0.16 after about 39 spawns.
				if(timeToNextFalling > 0.16f)
				{
					timeToNextFalling = timeToNextFalling - 0.01f;
				}
				
				GameObject falling = (GameObject)Instantiate(birthdayFallingPrefab);
				// Parented here first, then moved under FavoriteObjects or OtherObjects so
				// GameOver can handle the two groups separately.
				falling.transform.parent = transform;

				BirthdayFalling birthdayFallingScript = falling.gameObject.GetComponent<BirthdayFalling>();

				// Roll 0 to 99: 0 to 13 is bad (14%), 14 to 97 good (84%), 98 favorite (1%) and 99
				// bonus (1%). A 99 becomes good while a bonus is on screen or bonus time is
				// running.
				int type = Random.Range(0, 100);
				if(type >= 0 	&& type < 14)
				{
					birthdayFallingScript.Init(BirthdayFalling.TYPE_BAD, this);
					falling.transform.parent = otherObjects.transform;
				}
				if(type >= 14 	&& type < 98)
				{
					birthdayFallingScript.Init(BirthdayFalling.TYPE_GOOD, this);
					falling.transform.parent = otherObjects.transform;
				}
				if(type >= 98 	&& type < 99)
				{
					birthdayFallingScript.Init(BirthdayFalling.TYPE_FAVORITE, this);
					falling.transform.parent = favoriteObjects.transform;
				}
				if(type >= 99)
				{
					if ( !bonusActive && !bonusTimeActive )
					{
						birthdayFallingScript.Init(BirthdayFalling.TYPE_BONUS, this);
						falling.transform.parent = otherObjects.transform;
					}
					else
					{
						birthdayFallingScript.Init(BirthdayFalling.TYPE_GOOD, this);
						falling.transform.parent = otherObjects.transform;
					}
				}
			}
		}
	}
	
	public void PlayGetSound(int _type)
	{
		if(_type == BirthdayFalling.TYPE_BAD)
		{
			generalSoundPlayerScript.Play(GetASound(badGetSound), 1f, 1f);
		}
		// Bonus sweets reuse the favorite sounds.
		if(_type == BirthdayFalling.TYPE_FAVORITE || _type == BirthdayFalling.TYPE_BONUS)
		{
			generalSoundPlayerScript.Play(GetASound(favoriteGetSound), 1f, 1f);
		}
		if(_type == BirthdayFalling.TYPE_GOOD)
		{
			generalSoundPlayerScript.Play(GetASound(goodGetSound), 1f, 1f);
		}
	}

	private AudioClip GetASound(AudioClip[] _objects)
	{
		// Int Range excludes the top, so any index from 0 to Length-1 can come up.
		return _objects[Random.Range(0, _objects.Length)];
	}
	
	public void IncreaseScore(int _score = 1)
	{
		// During bonus time each point counts twice, so a good sweet adds 2.
		if(!bonusTimeActive)
		{
			birthdayScore.IncreaseScore(_score);
		}
		else
		{
			birthdayScore.IncreaseScore(_score * 2);
		}
	}
	
	public GameObject GetSilverPlate()
	{
		return silverPlate;
	}
	
	public void FavoriteCandyEaten()
	{
		birthdayPippiScript.FaceFavorite();
	}
	
	public void GoodCandyEaten()
	{
		birthdayPippiScript.FaceGood();
	}
	
	public void BonusCandyEaten()
	{
		birthdayPippiScript.FaceFavorite();
		StartCoroutine("BonusTime");
	}
	
	public void SetBonusActive(bool _active)
	{
		bonusActive = _active;
	}
	
	public void GameOver()
	{
		birthdayPippiScript.FaceHit();
		BonusTimeOver();

		birthdayPippiScript.SetMovable(false);

		
		createObjects = false;
		if(birthdayHighScore.TrySetHighScore(birthdayScore.GetScore()))
		{
			birthdayHighScore.ShowAndStarEmit();
		}
		else
		{
			birthdayHighScore.Show(0.5f);
		}
		
		// The true argument also stops child tweens, so the falls end before FallOut starts new
		// tweens.
		iTween.Stop(otherObjects, true);
		for(int i = 0; i < otherObjects.transform.childCount; i++)
		{
			GameObject child = otherObjects.transform.GetChild(i).gameObject;
			child.GetComponent<BirthdayFalling>().FallOut();
		}
		
		// Favorites already caught are skipped, leaving their flight to the plate alone.
		for(int i = 0; i < favoriteObjects.transform.childCount; i++)
		{
			GameObject child = favoriteObjects.transform.GetChild(i).gameObject;
			if(child.GetComponent<BirthdayFalling>().IsFalling())
			{
				iTween.Stop(child);
				child.GetComponent<BirthdayFalling>().FallOut();
			}
		}
		
		timeToNextFalling = timeToNextFallingOriginal;
		iTween.ShakePosition(gameObject, iTween.Hash("x", 50, "y", 5, "time", 1.0f));
		// Started by name so that a replay tap can cancel it.
		StartCoroutine("ShowReplay");
	}
	
	private IEnumerator ShowReplay()
	{
		yield return new WaitForSeconds(3);
		birthdayHighScore.Show(0);
		replayButton.AnimateShow(0, 2f);
	}
	
	private void OnDestroy() 
	{
		TouchManager.Instance.BeganTouchEvent -= OnClicked;
		GameController.StopSound();
		BonusTimeOver(true);
		Physics.gravity = originalPhysics;
	}
	
	public void StopIntro()
	{
		GameController.StopSound();
		birthdayPippiScript.AnimateMouth(false);	
	}
}
