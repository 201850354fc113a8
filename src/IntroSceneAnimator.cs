/*
 * Plays a scripted intro sequence. Awake pins the skip and back buttons to the screen edges, finds
 * the mouth sprite, adds a Transition component and picks its target scene from the "VV_FirstPlay"
 * preference. Start then runs IntroRoutine, which plays camera clips CameraMovement0 to
 * CameraMovement6 in order, each paired with a localized voice clip, and finally calls the
 * transition. PlayClip plays each voice clip, starts TalkRoutine to animate the mouth for the
 * clip's length, and returns that length so the routine can wait the same time.
 */
using System.Collections;
using UnityEngine;

public class IntroSceneAnimator : MonoBehaviour
{
    private const string ANIM_NAME_PREFIX = "CameraMovement";
	
    private Animation 	_cameraAnim;
    private GameObject  _pippiMouth;
    private Transition  _transitionScript;
    
    void Awake()
    {
        // Position GUI
        _cameraAnim = Camera.main.animation;
        // ViewportToWorldPoint of (0,0,0) gives the world x of the screen's left edge, moved
        // another 0.5 units left; viewport (1,1,1) gives the right edge.
        float leftBorder = Camera.main.ViewportToWorldPoint(Vector3.zero).x - 0.5f;
        float rightBorder =  Camera.main.ViewportToWorldPoint(Vector3.one).x;
        Transform skipButton = Camera.main.transform.FindChild("SkipButton");
        skipButton.position = new Vector3(rightBorder, skipButton.position.y, skipButton.position.z);
        Transform backButton = Camera.main.transform.FindChild("GameBackButton");
        backButton.position = new Vector3(leftBorder, backButton.position.y, backButton.position.z);
        
        // Set up mouth sprite
        Transform pippiGroup = Camera.main.transform.FindChild("PippiGroup");
        GameObject pippi = pippiGroup.FindChild("Pippi").gameObject;
        _pippiMouth = pippi.transform.FindChild("Body").FindChild("Head").FindChild("Mouth").gameObject;	
        
        // Transition script
        _transitionScript = Camera.main.gameObject.AddComponent<Transition>();
        
        // On the first play the intro leads into the game, otherwise back to the logo screen
        if(PlayerPrefs.GetInt("VV_FirstPlay", 0) == 0)
        {
            _transitionScript.gotoScene = "Room1_Hall";
            // On the first play only the skip button stays visible; the else branch below hides
            // skip instead and keeps back.
            backButton.gameObject.active = false;
            return;
        }
        else
        {
            _transitionScript.gotoScene = "LogoScreen";
            skipButton.gameObject.active = false;
        }
    }
    
    // Use this for initialization
    void Start () 
    {
		StartCoroutine(IntroRoutine());
        // Awake has already read the flag before this runs, so this run keeps its first-play
        // target while every later load sees 1 and goes to LogoScreen.
        PlayerPrefs.SetInt("VV_FirstPlay", 1);
    }
    
    /// <summary>
    /// The main intro routine.
    /// </summary>
    IEnumerator IntroRoutine()
    {
        int index = 0;        
        // The post-increment plays "CameraMovement0" and leaves index at 1, so each later call
        // plays the next numbered clip.
        _cameraAnim.Play(ANIM_NAME_PREFIX+index++);
        // The first segment waits the clip length but at least 32 seconds, so a 20-second clip
        // still holds for 32.
        var intro0Time = Mathf.Max(PlayClip(Localizer.GetSound("001_00")), 32);
        yield return new WaitForSeconds(intro0Time);
        
        // A one-second pause separates each voice segment from the next camera move.
        yield return new WaitForSeconds(1);
        _cameraAnim.Play(ANIM_NAME_PREFIX+index++);
        yield return new WaitForSeconds(PlayClip(Localizer.GetSound("001_01")));
        
        yield return new WaitForSeconds(1);
        _cameraAnim.Play(ANIM_NAME_PREFIX+index++);
        yield return new WaitForSeconds(PlayClip(Localizer.GetSound("001_02")));
        
        yield return new WaitForSeconds(1);
        _cameraAnim.Play(ANIM_NAME_PREFIX+index++);
        yield return new WaitForSeconds(PlayClip(Localizer.GetSound("001_03")));
        yield return new WaitForSeconds(1);
        _cameraAnim.Play(ANIM_NAME_PREFIX+index++);
        yield return new WaitForSeconds(PlayClip(Localizer.GetSound("001_04")));
        
        yield return new WaitForSeconds(1);
        _cameraAnim.Play(ANIM_NAME_PREFIX+index++);
        yield return new WaitForSeconds(PlayClip(Localizer.GetSound("001_05")));
        
        yield return new WaitForSeconds(1);
        _cameraAnim.Play(ANIM_NAME_PREFIX+index++);
        yield return new WaitForSeconds(PlayClip(Localizer.GetSound("001_06")));
        
        yield return new WaitForSeconds(1);
        // Hands off to the Transition component added in Awake, whose gotoScene was set there.
        _transitionScript.Transit(true);
    }
    
    public float PlayClip(AudioClip clip)
    {
        GameController.PlaySound(clip);
		// The mouth animation runs alongside the caller, which waits on the same clip length
		// returned below.
		StartCoroutine("TalkRoutine", clip.length);
        return clip.length;
    }
	
	IEnumerator TalkRoutine(float waitTime)
	{
		_pippiMouth.GetComponent<exSpriteAnimation>().Play("SpeakSprite");
        yield return new WaitForSeconds(waitTime);
        // After the clip's length the animation is stopped and set back to frame 0 of
        // "SpeakSprite".
        _pippiMouth.GetComponent<exSpriteAnimation>().Stop();
        _pippiMouth.GetComponent<exSpriteAnimation>().SetFrame("SpeakSprite", 0);
	}
}
