/*
 * Drives the scene's spoken lines and the speaking mouth sprite. On start it finds the pea and
 * character managers, plays the intro clip with the mouth animating for the clip's length, and
 * initializes the peas. StartOutro, called when the giant pea is eaten, silences all child audio
 * and chains three clips, each waiting for the previous clip's length. After the last clip it
 * stops the mouth and sets a PlayerPrefs flag.
 */
using UnityEngine;
using System.Collections;

public class KrumelurMain : MonoBehaviour {

    public KrumelurPeaManager kpm;
    public KrumelurAnimationManager kam;
    public GameObject pippisMouth;
   

    private GeneralSoundPlayer gsp;
    private bool beforeStart = true;
	void Awake () 
    {
        kpm = GameObject.Find("Peas").GetComponent<KrumelurPeaManager>();
        kam = GameObject.Find("Character").GetComponent<KrumelurAnimationManager>();
        // The sound player is added at runtime, so gsp exists only after Awake; StartGame and the
        // outro chain depend on it.
        gsp = gameObject.AddComponent<GeneralSoundPlayer>();
	}

    void Start()
    {
        StartGame();
    }


    public void StartGame()
    {
        StartMouth();
        StartCoroutine(PlayIntroSound());
        // This is cleared only after the intro coroutine is started and before the peas are
        // initialized.
        beforeStart = false;
        kpm.Init();
    }

    private IEnumerator StartIntroTalkAndThenEndIt(float s)
    {
        StartMouth();
        yield return new WaitForSeconds(s);
        StopMouth();
    }

    //play intro sound
    private IEnumerator PlayIntroSound()
    {
        // Playback waits until the end of the first frame. StartIntroTalkAndThenEndIt then
        // restarts the mouth and stops it after exactly the clip's length.
        yield return new WaitForEndOfFrame();
        AudioClip ac = Localizer.GetSound("023_02");
        gsp.Play(ac, 1, 1);
        StartCoroutine(StartIntroTalkAndThenEndIt(ac.length));
    }

    private void StartMouth()
    {
        pippisMouth.GetComponent<exSpriteAnimation>().Play("SpeakSprite");
    }
    private void StopMouth()
    {
        pippisMouth.GetComponent<exSpriteAnimation>().Stop();
    }





    public void StartOutro()
    {
        // Stopping every child source first means the outro cannot overlap a clip that is still
        // playing.
        KillSounds();
        StartMouth();
        AudioClip intro = Localizer.GetSound("023_03");
        gsp.Play(intro, 1, 1);
        // Each part waits for the length of the clip just played, so the three outro clips play
        // back to back.
        StartCoroutine(PlayOutroPart2(intro.length));
    }

    private IEnumerator PlayOutroPart2(float s)
    {
        yield return new WaitForSeconds(s);
        AudioClip intro = Localizer.GetSound("023_04");
        gsp.Play(intro, 1, 1);
        StartCoroutine(PlayFinalOutro(intro.length));
    }

    private IEnumerator PlayFinalOutro(float s)
    {
        yield return new WaitForSeconds(s);
        AudioClip intro = Localizer.GetSound("023_05");
        gsp.Play(intro, 1, 1);
        yield return new WaitForSeconds(intro.length);
        StopMouth();
        GameIsDoneIn();
    }

    private void GameIsDoneIn()
    {
        // Writes 1 under this key; nothing in this class reads it back.
        PlayerPrefs.SetInt("VV_ShowCoinsGameTrigger", 1);
        Debug.Log("GameIsDone PlayerPrefs.SetInt(VV_ShowCoinsGameTrigger,1);");
    }
    public void KillSounds()
    {
        StopMouth();
        AudioSource[] a = gameObject.GetComponentsInChildren<AudioSource>();
        foreach (AudioSource b in a)
        {
            b.Stop();
            // Clearing the clip as well as stopping leaves the source empty, so a later Play on it
            // has nothing to play until a clip is assigned.
            b.clip = null;
        }
    }

	// Update is called once per frame
	void Update () 
    {
        if (Input.GetMouseButton(0) && beforeStart==true)
        {
        }
	}
}
