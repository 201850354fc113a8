/*
 * Shows a button once the speech bubble holds two words. When it is clicked, it plays one of three
 * Prussiluskan reactions, chosen by the summed curse ranking of those words. Each reaction
 * coroutine opens the door and brings the character in. It then replays the curse through the
 * speech bubble and waits for the curse length from CursingSoundManager. Next it plays a facial
 * animation and a random reaction clip, and finally closes the door and resets the face.
 * animationInProgress hides the button and blocks clicks until the running coroutine clears it.
 */
using UnityEngine;
using System.Collections;

public class PrussButton : MonoBehaviour
{
	/// <summary>
	/// Thresholds on the summed ranking of both words. Starter gives each word a rank from 1 to 3,
	/// so totals run from 2 to 6: 2 or 3 gives reaction 1, 4 or 5 gives reaction 2, and 6 gives
	/// reaction 3.
	/// </summary>
	private const int CURSES_SUM_1 = 3;
	private const int CURSES_SUM_2 = 5;

	private GameObject prussObject;
	private GameObject doorObject;
	private Animation mouthAnimation, eyesAnimation;
	private exSpriteAnimation mouthAnimationEx, eyesAnimationEx;
	
	private SpeechBubble speechBubbleScript;	
	private CursingSoundManager cursingSoundManagerScript;
	private GeneralSoundPlayer generalSoundPlayerScript;
	
	/// <summary>
	/// Refreshed on every frame in Update, so Clicked sees the bubble state from the latest frame.
	/// </summary>
	private bool pushButtonOk = false;	
	private bool animationInProgress = false;

	// reaction 2 : Pruss nags about Pippi's curses
	private AudioClip[] soundsTjatar;

	// reaction 1 : Pruss is shocked by Pippi's curses
	private AudioClip[] soundsChockad;

	// reaction 3 : Pruss faints from Pippi's curses
	private AudioClip[] soundsSvimmar;

						
	// ____________________________________________________________________

	void Start() 
	{		
		// Each array holds five clips. The reactions pick one with the int form of Random.Range,
		// whose upper bound is exclusive, so any index from 0 to 4 can come up.
		soundsTjatar = new AudioClip[] {
			Guttural.GetGuttural("UnlocalizedSounds/Prussiluskan/Tjatar_0", false), 
			Guttural.GetGuttural("UnlocalizedSounds/Prussiluskan/Tjatar_1", false), 
			Guttural.GetGuttural("UnlocalizedSounds/Prussiluskan/Tjatar_2", false), 
			Guttural.GetGuttural("UnlocalizedSounds/Prussiluskan/Tjatar_3", false), 
			Guttural.GetGuttural("UnlocalizedSounds/Prussiluskan/Tjatar_4", false)};

		soundsChockad = new AudioClip[] {
			Guttural.GetGuttural("UnlocalizedSounds/Prussiluskan/Chockad_1", false), 
			Guttural.GetGuttural("UnlocalizedSounds/Prussiluskan/Chockad_2", false), 
			Guttural.GetGuttural("UnlocalizedSounds/Prussiluskan/Chockad_3", false), 
			Guttural.GetGuttural("UnlocalizedSounds/Prussiluskan/Chockad_4", false), 
			Guttural.GetGuttural("UnlocalizedSounds/Prussiluskan/Chockad_5", false)};

		soundsSvimmar = new AudioClip[] {
			Guttural.GetGuttural("UnlocalizedSounds/Prussiluskan/Svimmar_0", false), 
			Guttural.GetGuttural("UnlocalizedSounds/Prussiluskan/Svimmar_1", false), 
			Guttural.GetGuttural("UnlocalizedSounds/Prussiluskan/Svimmar_2", false), 
			Guttural.GetGuttural("UnlocalizedSounds/Prussiluskan/Svimmar_3", false), 
			Guttural.GetGuttural("UnlocalizedSounds/Prussiluskan/Svimmar_4", false)};
		
		// The reactions use the value this player's Play returns as a wait time, so the reaction
		// clips set how long each stage lasts.
		generalSoundPlayerScript = gameObject.GetComponent<GeneralSoundPlayer>();
		
		prussObject = GameObject.Find("Prussiluskan");
		doorObject = GameObject.Find("Door");
		
		// Mouth and eyes each carry both an Animation, used to start the facial clips, and an
		// exSpriteAnimation, used at the end to stop them and restore the default sprite.
		mouthAnimation = prussObject.transform.Find("Animation/Body/Head/Mouth").GetComponent<Animation>();
		eyesAnimation = prussObject.transform.Find("Animation/Body/Head/Eyes").GetComponent<Animation>();
		mouthAnimationEx = prussObject.transform.Find("Animation/Body/Head/Mouth").GetComponent<exSpriteAnimation>();
		eyesAnimationEx = prussObject.transform.Find("Animation/Body/Head/Eyes").GetComponent<exSpriteAnimation>();
	
		speechBubbleScript = GameObject.Find("SpeechBubble").GetComponent<SpeechBubble>();
		cursingSoundManagerScript = GameObject.Find("CursingSoundManager").GetComponent<CursingSoundManager>();
		
		// Attached here and detached in OnDestroy; without the removal, the InputManager instance
		// would keep calling Clicked after this object is gone.
		InputManager.Instance.ThrowMouseEvent += new InputManager.MouseEventHandler(Clicked);		
	}
	
	void Update()
	{
	    pushButtonOk = speechBubbleScript.IsReadyToCurse ();
		                                         		
		// The button is visible only while both bubble slots are filled and no reaction is
		// running.
		if(!pushButtonOk||animationInProgress)
		{ 
			gameObject.renderer.enabled = false;
		}
		else
		{
			gameObject.renderer.enabled = true;
		}
	}
								
	// ____________________________________________________________________

	private void Clicked(GameObject _gameObject, MouseEventType _mouseEventType, ButtonType _buttonType, RaycastHit _raycastHit)
	{
		// A click on the hidden button, or during a reaction, does nothing.
		if(!pushButtonOk || animationInProgress) return;
		
		if( _gameObject==gameObject && _mouseEventType==MouseEventType.IsClicked )
		{			
			GameController.PlaySoundInterruptable(SFX.GetSFX("UnlocalizedSounds/Effects/Knapp_1_Master"));
			
			// Set before the coroutine starts, so further clicks are ignored until the reaction
			// clears it at its end.
			animationInProgress = true;
						
			// Example: rankings of 2 and 2 give 4, which fails the <= 3 test but passes <= 5, so
			// reaction 2 runs.
			int totalRank = speechBubbleScript.GetTotalCurseRanking();
			
			if(totalRank <= CURSES_SUM_1)
			{
				StartCoroutine(PrussReaction1());
			}
			
			else if(totalRank <= CURSES_SUM_2)
			{
				StartCoroutine(PrussReaction2());
			}
			
			else 
			{
				StartCoroutine(PrussReaction3());
			}		
		}	
	}
		
	// ____________________________________________________________________
	// Reactions
	
	IEnumerator PrussReaction1() 
	{
		// Hiding the door renderer shows the doorway open while the character walks in; the door
		// is shown again at the end along with the close sound.
		doorObject.renderer.enabled = false;			
		// The first child of the Prussiluskan object carries the body clips In, Angry, Out and
		// Collapse.
		Animation pussAnimation = prussObject.transform.GetChild(0).GetComponent<Animation>();	
			
		generalSoundPlayerScript.Play(SFX.GetSFX("UnlocalizedSounds/Effects/Door_open"), 1.0f, 1.0f);
		pussAnimation.PlayQueued("In");
		// Replays the curse pair while the character enters. The wait below uses the length of
		// both clips plus the pause, or zero if no pair has been played yet.
		speechBubbleScript.PlaySounds();
						
		yield return new WaitForSeconds(cursingSoundManagerScript.GetCurrentLength());
		
		pussAnimation.PlayQueued("Angry1");
		eyesAnimation.Play("SurprisedEyes");
		mouthAnimation.Play("SurprisedMouth"); 
					
		// Waits as long as the value Play returns for the chosen shocked clip.
		yield return new WaitForSeconds(generalSoundPlayerScript.Play(soundsChockad[Random.Range(0, soundsChockad.Length)], 1.0f, 1.0f));
		
		// Move out pansioner
		pussAnimation.PlayQueued("Out1");
	
		// Gives Out1 one second before the door closes again.
		yield return new WaitForSeconds(1.0f);
		
		// Animation done
		animationInProgress = false;
		doorObject.renderer.enabled = true;
		generalSoundPlayerScript.Play(SFX.GetSFX("UnlocalizedSounds/Effects/Door_close"), 1.0f, 1.0f);
		
		// Stop facial animation
		mouthAnimationEx.Stop();
		// SetDefaultSprite follows Stop to put the face back to its resting sprite before the next
		// reaction.
		mouthAnimationEx.SetDefaultSprite();
		eyesAnimationEx.Stop();
		eyesAnimationEx.SetDefaultSprite();
	}
	
	// ____________________________________________________________________
	
	IEnumerator PrussReaction2() 
	{
		doorObject.renderer.enabled = false;
		Animation pussAnimation = prussObject.transform.GetChild(0).GetComponent<Animation>();	

		generalSoundPlayerScript.Play(SFX.GetSFX("UnlocalizedSounds/Effects/Door_open"), 1.0f, 1.0f);
		pussAnimation.PlayQueued("In");
		speechBubbleScript.PlaySounds();		
		
		yield return new WaitForSeconds(cursingSoundManagerScript.GetCurrentLength());
		
		// Unlike reaction 1, Angry2 and Out1 use Play rather than PlayQueued, so they cut off any
		// body clip still playing instead of waiting for it.
		pussAnimation.Play("Angry2");	
		eyesAnimation.PlayQueued("AngryEyes");
		mouthAnimation.PlayQueued("SurprisedMouth");
			
		int randomClip = Random.Range(0, soundsTjatar.Length);	
		// SpeakMouth is queued behind SurprisedMouth, so the mouth starts talking once the
		// surprise clip ends.
		mouthAnimation.PlayQueued("SpeakMouth");
					
		yield return new WaitForSeconds( generalSoundPlayerScript.Play(soundsTjatar[randomClip], 1.0f, 1.0f) );

		// Move out
		pussAnimation.Play("Out1");
						
		yield return new WaitForSeconds(1.0f);
		animationInProgress = false;
		
		doorObject.renderer.enabled = true;
		generalSoundPlayerScript.Play(SFX.GetSFX("UnlocalizedSounds/Effects/Door_close"), 1.0f, 1.0f);
		
		// Stop facial animation
		mouthAnimationEx.Stop();
		mouthAnimationEx.SetDefaultSprite();
		eyesAnimationEx.Stop();
		eyesAnimationEx.SetDefaultSprite();
	}
	
	// ____________________________________________________________________
	
	IEnumerator PrussReaction3() 
	{
		doorObject.renderer.enabled = false;			
		Animation pussAnimation = prussObject.transform.GetChild(0).GetComponent<Animation>();		

		generalSoundPlayerScript.Play(SFX.GetSFX("UnlocalizedSounds/Effects/Door_open"), 1.0f, 1.0f);
		pussAnimation.PlayQueued("In");
		speechBubbleScript.PlaySounds();		
		
		yield return new WaitForSeconds(cursingSoundManagerScript.GetCurrentLength());

		// The collapse face clips start at once, while the body's Collapse clip is queued behind
		// In.
		mouthAnimation.Play("CollapseMouth");
		eyesAnimation.Play("CollapseEyes");
		pussAnimation.PlayQueued("Collapse");
			
		int randomClip = Random.Range( 0, soundsSvimmar.Length );
					
		// No Out clip plays in this reaction; the wait adds one second after the fainting clip
		// before the door closes.
		yield return new WaitForSeconds( generalSoundPlayerScript.Play(soundsSvimmar[randomClip], 1.0f, 1.0f) + 1.0f);
						
		// Animation done
		animationInProgress = false;		
		doorObject.renderer.enabled = true;
		generalSoundPlayerScript.Play(SFX.GetSFX("UnlocalizedSounds/Effects/Door_close"), 1.0f, 1.0f);
				
		// Stop facial animation
		mouthAnimationEx.Stop();
		mouthAnimationEx.SetDefaultSprite();
		eyesAnimationEx.Stop();
		eyesAnimationEx.SetDefaultSprite();
	}
		
	// ____________________________________________________________________
	
	void OnDestroy()
	{
		// A newly built delegate still removes the handler, because delegate equality compares
		// target and method, so it matches the one added in Start.
		InputManager.Instance.ThrowMouseEvent -= new InputManager.MouseEventHandler(Clicked);
		GameController.StopSound();
	}			
}
