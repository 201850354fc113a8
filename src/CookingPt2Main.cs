/*
 * Drives the oven scene. It adds sound players to this object and to the Tommy, Pippi and Annika
 * figures under OvenSceneBg, hides that background and fades in. When CookingMain.SAYINTRO is set,
 * Start chains two localized intro clips. StartOven, run when the oven begins, silences all child
 * audio, may play a further clip and adds CookingOven. The comment methods each play a random clip
 * for one figure on about half their calls and animate its mouth for the clip's length. A
 * back-button click sets SAYINTRO true again.
 */
using System;
using System.Collections;
using UnityEngine;

public class CookingPt2Main : MonoBehaviour
{
    private GameObject fade;
    private GeneralSoundPlayer gsp;
    /// <summary>
    /// Set by StartOven; PlayIntroSound3 reads it so the second intro clip is dropped once the oven
    /// has started.
    /// </summary>
    private bool isInOvenMode;
    private GameObject pippiMouth;
    private GameBackButton gbb;
    /// <summary>
    /// asp, tsp and psp are players added to the Annika, Tommy and Pippi figures; gsp sits on this
    /// object.
    /// </summary>
    private GeneralSoundPlayer asp;
    private GeneralSoundPlayer tsp;
    private GeneralSoundPlayer psp;

    private void Awake()
    {
        this.gsp = gameObject.AddComponent<GeneralSoundPlayer>();
        this.gbb = GameObject.Find("GameBackButton").GetComponent<GameBackButton>();
        // Each FindChild path must exist under OvenSceneBg, or Awake throws when reading
        // gameObject from the missing child.
        this.tsp = GameObject.Find("OvenSceneBg").transform.FindChild("Tommy").gameObject.AddComponent<GeneralSoundPlayer>();
        this.psp = GameObject.Find("OvenSceneBg").transform.FindChild("Pippi").gameObject.AddComponent<GeneralSoundPlayer>();
        this.asp = GameObject.Find("OvenSceneBg").transform.FindChild("Annika").gameObject.AddComponent<GeneralSoundPlayer>();
        this.pippiMouth = GameObject.Find("OvenSceneBg").transform.FindChild("Pippi").FindChild("Body").FindChild("Head").FindChild("Mouth").gameObject;
        // Every renderer under OvenSceneBg is switched off here, and nothing in this class turns
        // them back on.
        GameObject ovenSceneBg = GameObject.Find("OvenSceneBg");
        Renderer[] renderers = ovenSceneBg.GetComponentsInChildren<Renderer>();
        for (int i = 0; i < renderers.Length; i++)
        {
            renderers[i].enabled = false;
        }
        this.fade = GameObject.Find("CookingFade");
        // Places the fade one unit along z from the camera while keeping its x and y. For example,
        // a camera at z -10 puts the fade at z -9. The fade is then shown and faded in over 2
        // seconds.
        this.fade.transform.position = new Vector3(this.fade.transform.position.x, this.fade.transform.position.y, UnityEngine.Camera.main.transform.position.z + 1f);
        this.fade.renderer.enabled = true;
        this.fade.GetComponent<CookingFade>().FadeIn(2f);
    }

    public void StartOven()
    {
        this.isInOvenMode = true;
        // Stopping every child source and clearing its clip cuts off any intro line still playing.
        // The comment methods treat a source with a null clip as idle.
        AudioSource[] sources = gameObject.GetComponentsInChildren<AudioSource>();
        for (int i = 0; i < sources.Length; i++)
        {
            sources[i].Stop();
            sources[i].clip = null;
        }
        if (CookingMain.SAYINTRO)
        {
            // The oven-stage intro clip plays only while SAYINTRO is set.
            StartCoroutine(this.PlayIntroSound4());
        }
        gameObject.AddComponent<CookingOven>();
    }

    private void Start()
    {
        // SAYINTRO gates the intro chain of PlayIntroSound2 followed by PlayIntroSound3.
        if (CookingMain.SAYINTRO)
        {
            StartCoroutine(this.PlayIntroSound2());
        }
    }

    public void PlayAnnikaComment()
    {
        // Returns without speaking if any source under the Annika player already has a clip
        // playing, so a new comment does not cut into one still playing there.
        AudioSource[] sources = this.asp.gameObject.GetComponentsInChildren<AudioSource>();
        for (int i = 0; i < sources.Length; i++)
        {
            if ((sources[i].clip != null) && sources[i].isPlaying)
            {
                return;
            }
        }
        // Range(0, 2) on ints returns 0 or 1, so a comment plays on about half of the calls that
        // get past the busy check.
        if (UnityEngine.Random.Range(0, 2) == 0)
        {
            // Range(0, 18) yields 0..17; values 0..16 pick named clips and 17 falls to the last
            // branch.
            int pick = UnityEngine.Random.Range(0, 18);
            // ac keeps the chosen clip so that SpeakWithThis can time the mouth animation to it.
            AudioClip ac = null;
            if (pick == 0)
            {
                ac = Guttural.GetGuttural("UnlocalizedSounds/Annika/Aaah", false);
                this.asp.Play(ac, 1f, 1f);
            }
            else if (pick == 1)
            {
                ac = Guttural.GetGuttural("UnlocalizedSounds/Annika/Aha", false);
                this.asp.Play(ac, 1f, 1f);
            }
            else if (pick == 2)
            {
                ac = Guttural.GetGuttural("UnlocalizedSounds/Annika/Flamt_0", false);
                this.asp.Play(ac, 1f, 1f);
            }
            else if (pick == 3)
            {
                ac = Guttural.GetGuttural("UnlocalizedSounds/Annika/Flamt_1", false);
                this.asp.Play(ac, 1f, 1f);
            }
            else if (pick == 4)
            {
                ac = Guttural.GetGuttural("UnlocalizedSounds/Annika/Fniss_0", false);
                this.asp.Play(ac, 1f, 1f);
            }
            else if (pick == 5)
            {
                ac = Guttural.GetGuttural("UnlocalizedSounds/Annika/Fniss_1", false);
                this.asp.Play(ac, 1f, 1f);
            }
            else if (pick == 6)
            {
                ac = Guttural.GetGuttural("UnlocalizedSounds/Annika/Fniss_2", false);
                this.asp.Play(ac, 1f, 1f);
            }
            else if (pick == 7)
            {
                ac = Guttural.GetGuttural("UnlocalizedSounds/Annika/Fniss_3", false);
                this.asp.Play(ac, 1f, 1f);
            }
            else if (pick == 8)
            {
                ac = Guttural.GetGuttural("UnlocalizedSounds/Annika/Fnitter", false);
                this.asp.Play(ac, 1f, 1f);
            }
            else if (pick == 9)
            {
                ac = Guttural.GetGuttural("UnlocalizedSounds/Annika/Haha", false);
                this.asp.Play(ac, 1f, 1f);
            }
            else if (pick == 10)
            {
                ac = Guttural.GetGuttural("UnlocalizedSounds/Annika/Oj", false);
                this.asp.Play(ac, 1f, 1f);
            }
            else if (pick == 11)
            {
                ac = Guttural.GetGuttural("UnlocalizedSounds/Annika/Oooh_0", false);
                this.asp.Play(ac, 1f, 1f);
            }
            else if (pick == 12)
            {
                ac = Guttural.GetGuttural("UnlocalizedSounds/Annika/Oooh_1", false);
                this.asp.Play(ac, 1f, 1f);
            }
            else if (pick == 13)
            {
                ac = Guttural.GetGuttural("UnlocalizedSounds/Annika/Skratt_0", false);
                this.asp.Play(ac, 1f, 1f);
            }
            else if (pick == 14)
            {
                ac = Guttural.GetGuttural("UnlocalizedSounds/Annika/Skratt_1", false);
                this.asp.Play(ac, 1f, 1f);
            }
            else if (pick == 15)
            {
                ac = Guttural.GetGuttural("UnlocalizedSounds/Annika/Skratt_2", false);
                this.asp.Play(ac, 1f, 1f);
            }
            else if (pick == 16)
            {
                ac = Guttural.GetGuttural("UnlocalizedSounds/Annika/Wow_0", false);
                this.asp.Play(ac, 1f, 1f);
            }
            else
            {
                ac = Guttural.GetGuttural("UnlocalizedSounds/Annika/Wow_1", false);
                this.asp.Play(ac, 1f, 1f);
            }
            // The mouth is found by the path Body/Head/Mouth under the Annika figure and animated
            // for the chosen clip's length.
            StartCoroutine(this.SpeakWithThis(ac, this.asp.transform.FindChild("Body").FindChild("Head").FindChild("Mouth").gameObject));
        }
    }

    public void PlayPippiComment()
    {
        // The busy check looks at sources under gsp, the player this method plays through.
        AudioSource[] sources = this.gsp.gameObject.GetComponentsInChildren<AudioSource>();
        for (int i = 0; i < sources.Length; i++)
        {
            if ((sources[i].clip != null) && sources[i].isPlaying)
            {
                return;
            }
        }
        if (UnityEngine.Random.Range(0, 2) == 0)
        {
            // Range(0, 8) yields 0..7; values 0..6 pick named clips and 7 falls to the last
            // branch.
            int pick = UnityEngine.Random.Range(0, 8);
            AudioClip ac = null;
            if (pick == 0)
            {
                ac = Guttural.GetGuttural("PIPPI_Aha", false);
                this.gsp.Play(ac, 1f, 1f);
            }
            else if (pick == 1)
            {
                ac = Guttural.GetGuttural("PIPPI_hahaa_0", false);
                this.gsp.Play(ac, 1f, 1f);
            }
            else if (pick == 2)
            {
                ac = Guttural.GetGuttural("PIPPI_hahaa_1", false);
                this.gsp.Play(ac, 1f, 1f);
            }
            else if (pick == 3)
            {
                ac = Guttural.GetGuttural("PIPPI_Hurra_0", false);
                this.gsp.Play(ac, 1f, 1f);
            }
            else if (pick == 4)
            {
                ac = Guttural.GetGuttural("PIPPI_Hurra_1", false);
                this.gsp.Play(ac, 1f, 1f);
            }
            else if (pick == 5)
            {
                ac = Guttural.GetGuttural("PIPPI_Jippie", false);
                this.gsp.Play(ac, 1f, 1f);
            }
            else if (pick == 6)
            {
                ac = Guttural.GetGuttural("PIPPI_Tjohoo", false);
                this.gsp.Play(ac, 1f, 1f);
            }
            else
            {
                ac = Guttural.GetGuttural("PIPPI_Wow", false);
                this.gsp.Play(ac, 1f, 1f);
            }
            StartCoroutine(this.SpeakWithThis(ac, this.psp.transform.FindChild("Body").FindChild("Head").FindChild("Mouth").gameObject));
        }
    }

    public void PlayTommyComment()
    {
        AudioSource[] sources = this.tsp.gameObject.GetComponentsInChildren<AudioSource>();
        for (int i = 0; i < sources.Length; i++)
        {
            if ((sources[i].clip != null) && sources[i].isPlaying)
            {
                return;
            }
        }
        if (UnityEngine.Random.Range(0, 2) == 0)
        {
            // Uses the same 0..7 pick as above, with clips from the Tommy folder played through
            // tsp.
            int pick = UnityEngine.Random.Range(0, 8);
            AudioClip ac = null;
            if (pick == 0)
            {
                ac = Guttural.GetGuttural("UnlocalizedSounds/Tommy/Aah", false);
                this.tsp.Play(ac, 1f, 1f);
            }
            else if (pick == 1)
            {
                ac = Guttural.GetGuttural("UnlocalizedSounds/Tommy/Aha", false);
                this.tsp.Play(ac, 1f, 1f);
            }
            else if (pick == 2)
            {
                ac = Guttural.GetGuttural("UnlocalizedSounds/Tommy/Wow_0", false);
                this.tsp.Play(ac, 1f, 1f);
            }
            else if (pick == 3)
            {
                ac = Guttural.GetGuttural("UnlocalizedSounds/Tommy/Wow_1", false);
                this.tsp.Play(ac, 1f, 1f);
            }
            else if (pick == 4)
            {
                ac = Guttural.GetGuttural("UnlocalizedSounds/Tommy/Oooh", false);
                this.tsp.Play(ac, 1f, 1f);
            }
            else if (pick == 5)
            {
                ac = Guttural.GetGuttural("UnlocalizedSounds/Tommy/Wow_2", false);
                this.tsp.Play(ac, 1f, 1f);
            }
            else if (pick == 6)
            {
                ac = Guttural.GetGuttural("UnlocalizedSounds/Tommy/Wow_4", false);
                this.tsp.Play(ac, 1f, 1f);
            }
            else
            {
                ac = Guttural.GetGuttural("UnlocalizedSounds/Tommy/Skratt_3", false);
                this.tsp.Play(ac, 1f, 1f);
            }
            StartCoroutine(this.SpeakWithThis(ac, this.tsp.transform.FindChild("Body").FindChild("Head").FindChild("Mouth").gameObject));
        }
    }

    private void LateUpdate()
    {
        // A click on the back button re-arms the intro: SAYINTRO true lets Start and StartOven
        // play their clips again.
        if (this.gbb.HasBeenClicked())
        {
            CookingMain.SAYINTRO = true;
        }
    }

    /// <summary>
    /// Plays the SpeakSprite animation on the given mouth for the clip's length, then stops it. The
    /// mouth needs an exSpriteAnimation component.
    /// </summary>
    private IEnumerator SpeakWithThis(AudioClip ac, GameObject mouth)
    {
        mouth.GetComponent<exSpriteAnimation>().Play("SpeakSprite");
        yield return new WaitForSeconds(ac.length);
        mouth.GetComponent<exSpriteAnimation>().Stop();
    }

    private IEnumerator PlayIntroSound4()
    {
        // Waits until the end of the frame, then fetches clip 014_03, plays it through gsp and
        // animates Pippi's mouth for its length.
        yield return new WaitForEndOfFrame();
        AudioClip sound = Localizer.GetSound("014_03");
        this.gsp.Play(sound, 1f, 1f);
        StartCoroutine(this.Speak(sound.length));
    }

    /// <summary>
    /// A Pippi-only counterpart of SpeakWithThis that uses the mouth cached in Awake.
    /// </summary>
    private IEnumerator Speak(float s)
    {
        this.pippiMouth.GetComponent<exSpriteAnimation>().Play("SpeakSprite");
        yield return new WaitForSeconds(s);
        this.pippiMouth.GetComponent<exSpriteAnimation>().Stop();
    }

    /// <summary>
    /// Plays the first intro clip after the current frame ends, then passes its length to
    /// PlayIntroSound3.
    /// </summary>
    private IEnumerator PlayIntroSound2()
    {
        AudioClip ac = Localizer.GetSound("014_01");
        yield return new WaitForEndOfFrame();
        this.gsp.Play(ac, 1f, 1f);
        StartCoroutine(this.PlayIntroSound3(ac.length));
    }

    private IEnumerator PlayIntroSound3(float s)
    {
        yield return new WaitForSeconds(s);
        yield return new WaitForSeconds(1.5f);
        if (!this.isInOvenMode)
        {
            this.gsp.Play(Localizer.GetSound("014_02"), 1f, 1f);
        }
    }

    private void Update()
    {
    }
}
