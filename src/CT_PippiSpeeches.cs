/*
 * Plays the character's spoken lines for the tree-decorating scene: an intro, a random general
 * remark after a drop, and a tree-full remark. The intro and tree-full lines set
 * isHavingImportantSpeech while they play, and a general remark that is due while the flag is set
 * is skipped, so it never starts over one of them. General remarks are also rate-limited through
 * lastGeneralCommentTime. Every clip goes through GameController's interruptable player, and that
 * sound is stopped when this component is destroyed.
 */
using UnityEngine;
using System.Collections;

public class CT_PippiSpeeches : MonoBehaviour {

    private bool isHavingImportantSpeech = false;
    private AudioClip introSpeech;
    private AudioClip[] generalComments;
    private AudioClip treeFullComment;
    /// <summary>
    /// Seeded with Time.time in Awake, so no general comment can play in the first five seconds of
    /// the scene.
    /// </summary>
    private float lastGeneralCommentTime;

    void Awake () {
        lastGeneralCommentTime = Time.time;

        introSpeech = Localizer.GetSound("006_00");
        generalComments = new AudioClip[]
        {
            Localizer.GetSound("006_02_1"),
            Localizer.GetSound("006_02_3"),
            Localizer.GetSound("006_02_4"),
            Localizer.GetSound("006_02_5"),
            Localizer.GetSound("006_02_6"),
            Localizer.GetSound("006_02_7"),
            Localizer.GetSound("006_02_8")
        };
        treeFullComment = Localizer.GetSound("006_03");
    }

    private bool EnoughTimeHasPassedSinceLastGeneralComment() {
        Debug.Log("Time.time: " + Time.time + " last: " + lastGeneralCommentTime);
        // The gap must be strictly more than five seconds: 4.9 s after the last comment returns
        // false, and 5.1 s returns true.
        if(Time.time - lastGeneralCommentTime > 5f) {
            return true;
        }
        return false;
    }
    
    public void PlayIntroSpeech() {
        StartCoroutine(PlayIntroRoutine());
    }

    public void PlayRandomGeneralComment() {
        if(!isHavingImportantSpeech && EnoughTimeHasPassedSinceLastGeneralComment()) {
            StartCoroutine(RandomGeneralCommentRoutine());
            // The timestamp is taken when the routine starts, not when its clip plays, so the
            // routine's 1.5 s delay counts towards the next five-second gap.
            lastGeneralCommentTime = Time.time;
        }
    }

    public IEnumerator RandomGeneralCommentRoutine() {
        yield return new WaitForSeconds (1.5f);
        // An important speech that began during the delay cancels this comment entirely.
        if(isHavingImportantSpeech) yield break;

        // Random.Range with int bounds excludes the upper bound, so any of the seven clips can be
        // picked; the routine then waits for the clip's length.
        yield return new WaitForSeconds(PlayClip(generalComments[Random.Range(0, generalComments.Length)]));
    }

    public void PlayTreeFullComment() {
        StartCoroutine(TreeFullCommentRoutine());
    }

    public IEnumerator TreeFullCommentRoutine() {
        isHavingImportantSpeech = true;
        yield return new WaitForSeconds(PlayClip(treeFullComment));
        isHavingImportantSpeech = false;
    }

    private IEnumerator PlayIntroRoutine() {
        isHavingImportantSpeech = true;
        yield return new WaitForSeconds (1.5f);

        yield return new WaitForSeconds(PlayClip(introSpeech));
        isHavingImportantSpeech = false;
    }

    private float PlayClip(AudioClip clip) {
        GameController.PlaySoundInterruptable(clip);
        
        
        // The length is returned so that callers can wait for the clip to finish with
        // WaitForSeconds.
        return clip.length;
    }

    private void OnDestroy() {
        GameController.StopSound();
    }
}
