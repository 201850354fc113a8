/*
 * Runs a hide-and-seek scene in which the player searches for a hidden Pippi with a light cone.
 * Start shows the play button and plays two intro lines. Pressing play starts PippiHidden, which
 * giggles and then calls out at intervals while _searching is true. Clicking the light cone circle
 * during a search ends it with a found line. Every line goes through PlayClip, which starts
 * TalkRoutine so the mouth moves for the clip's length.
 */
using UnityEngine;
using System.Collections;

public class HidePippi : MonoBehaviour 
{
	
	private bool _searching = false;
	
	private GameObject _pippiMouth;
	
	private Animation _anim;
	
	private GameObject _startButton;
	private GeneralRoundButton _startButtonScript;
	private GameObject _LightCineCircle;
	
	private GameObject _findIntroAnimation;
	private GameObject _lightCone;
	
	AudioClip[] introSpeech;
	AudioClip[] foundSpeech;
	AudioClip[] findCall;
	AudioClip findCallLong;
	
	AudioClip[] fniss;
	
	void Awake()
	{
		introSpeech = new AudioClip[]{	Localizer.GetSound("017_00"),
										Localizer.GetSound("017_01")};
		foundSpeech = new AudioClip[]{	Localizer.GetSound("017_04_1"),
										Localizer.GetSound("017_04_2")};
		findCall = new AudioClip[]{		Localizer.GetSound("017_02_1"),
										Localizer.GetSound("017_02_2"),
										Localizer.GetSound("017_02_3"),
										Localizer.GetSound("017_02_4"),
										Localizer.GetSound("017_02_5")};
		fniss = new AudioClip[]{		Guttural.GetGuttural("PIPPI_Fniss_1", false),
										Guttural.GetGuttural("PIPPI_Fniss_2", false),
										Guttural.GetGuttural("PIPPI_Fniss_3", false),
										Guttural.GetGuttural("PIPPI_Fniss_4", false),
										Guttural.GetGuttural("PIPPI_Fniss_5", false),
										Guttural.GetGuttural("PIPPI_Fniss_6", false)};

		findCallLong = Localizer.GetSound("017_03");
			
		_findIntroAnimation = GameObject.Find("FindIntroAnimation");
		_findIntroAnimation.SetActiveRecursively(false);
		
		_startButton = GameObject.Find("PlayButton");
		_startButtonScript = _startButton.GetComponent<GeneralRoundButton>();
		_lightCone = GameObject.Find("LightCone");
		_LightCineCircle = _lightCone.transform.FindChild("LightConeCircle").gameObject;
		
		Transform pippiContainer = GameObject.Find("PippiContainer").transform;
		GameObject pippi = pippiContainer.FindChild("Pippi").gameObject;
		_pippiMouth = pippi.transform.FindChild("Body").FindChild("Head").FindChild("Mouth").gameObject;
		_anim = pippi.transform.FindChild("Body").animation;

		// -1 is Unity's SleepTimeout.NeverSleep, which keeps the screen on during play; OnDestroy
		// sets -2, the system setting.
		Screen.sleepTimeout = -1;
	}

	void Start () 
	{
		_startButtonScript.AnimateShow(0f, 2f);
		StartCoroutine("PlayIntro");
	}

	IEnumerator PlayIntro()
	{
		_findIntroAnimation.SetActiveRecursively(true);
		yield return new WaitForSeconds(1.5f);
		_anim.Play("Idle5");
		yield return new WaitForSeconds(PlayClip(introSpeech[0]));
		
		yield return new WaitForSeconds(0.6f);
		
		yield return new WaitForSeconds(PlayClip(introSpeech[1]));
	}
	
	public float PlayClip(AudioClip clip)
	{
		GameController.PlaySoundInterruptable(clip);
		
		StartCoroutine("TalkRoutine", clip.length);
		
		return clip.length;
	}
	
	
	void Update () 
	{
		if(Input.GetMouseButtonDown(0))
		{
			HitDetectMouse();
		}
	}
	
	/// <summary>
	/// Every click stops the intro routine, even a click that hits nothing, so a line it has not
	/// yet reached never starts.
	/// </summary>
	void HitDetectMouse()
	{
		StopCoroutine("PlayIntro");
		
		RaycastHit rayHit = new RaycastHit();
		Ray mouseRay = Camera.main.ScreenPointToRay(Input.mousePosition);
		
	    if(Physics.Raycast(mouseRay, out rayHit, 1000))
	  	{
			// The circle only counts while a search is running; the play button is shown again so
			// that a new search can start.
			if(_searching && rayHit.collider.gameObject == _LightCineCircle)
			{
				_searching = false;
				StopCoroutine("PippiHidden");
				StopTalkRoutine();
				_startButtonScript.AnimateShow(0f, 2f);
				
				PlayClip(foundSpeech[Random.Range(0, foundSpeech.Length)]);
			}
			else if(rayHit.collider.gameObject == _startButton)
			{
				_searching = true;
				
				StopTalkRoutine();
				StopCoroutine("PippiHidden");
				// Stopping the routine first means only one calling routine runs when play is
				// pressed again in the middle of a search.
				StartCoroutine("PippiHidden");

				_findIntroAnimation.SetActiveRecursively(false);
			}
		}
	}
		
	/// <summary>
	/// After the giggle and a six-second pause, each call waits 3 to 5 seconds (1 plus a random 2
	/// to 4) and then waits for its clip. Calls one to nine are random short ones; the tenth is the
	/// long call, after which the counter starts over. The loop stops at its next check once
	/// _searching is cleared.
	/// </summary>
	IEnumerator PippiHidden()
	{
		yield return new WaitForSeconds(PlayClip(fniss[Random.Range(0,fniss.Length)]));
		
		yield return new WaitForSeconds(6f);
		
		int counter = 0;
		while(_searching)
		{
		
			yield return new WaitForSeconds(1f + Random.Range(2f,4f));
			counter++;
			
			if(counter < 10)
			{
				AudioClip clip = findCall[Random.Range(0,findCall.Length)];
				yield return new WaitForSeconds(PlayClip(clip));
			}
			else
			{
				yield return new WaitForSeconds(PlayClip(findCallLong));
				counter = 0;
			}
			
		}
		
	}
	
	void OnDestroy()
	{
		Screen.sleepTimeout = -2;
		GameController.StopSound();
	}
	
	/// <summary>
	/// Cuts off the current sound and the mouth animation, leaving the mouth on its first frame.
	/// </summary>
	void StopTalkRoutine()
	{
		GameController.StopSound();
		StopCoroutine("TalkRoutine");		
		_pippiMouth.GetComponent<exSpriteAnimation>().Stop();
		_pippiMouth.GetComponent<exSpriteAnimation>().SetFrame("SpeakSprite", 0);	
	}
	
	IEnumerator TalkRoutine(float waitTime)
	{
		_pippiMouth.GetComponent<exSpriteAnimation>().Play("SpeakSprite");
		yield return new WaitForSeconds(waitTime);
		
		_pippiMouth.GetComponent<exSpriteAnimation>().Stop();
		_pippiMouth.GetComponent<exSpriteAnimation>().SetFrame("SpeakSprite", 0);	
	}
}
