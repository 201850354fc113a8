/*
 * Drives a clickable character that cycles idle clips and reacts to taps. Awake removes the object
 * while a HideSeek_GameManager instance exists. Otherwise it plays one of HerrNIdle1, 2 or 4, and
 * a tap or click plays HerrNIdle3 with a sound. Update detects a fresh press by raycasting from
 * the pointer, then runs IdleLogic, which counts down a timer and picks the next idle clip
 * relative to the current one.
 */
using UnityEngine;

public class HerrnInteractionAndAnimation : MonoBehaviour
{	
    private int idleClipAmount = 3;
    private GameObject myGameObject;
    private Transform myTransform;
    private GameObject animationNode;
    private float waitBeforeNextIdleTime;
    /// <summary>
    /// Seconds between idle attempts, set to 5 in Awake. It is also the value the countdown
    /// restarts from.
    /// </summary>
    private float idleTimeLegacy;
    /// <summary>
    /// Latches a press so that only its first frame raycasts. Only the mouse branch clears it, once
    /// no touches remain and the button is up.
    /// </summary>
    private bool clicklean;
    private GeneralSoundPlayer gsp;
    public AudioClip myAc;

    void Awake()
    {
        if(HideSeek_GameManager.instance != null) {
            Destroy(gameObject);
        } else {
            myGameObject = gameObject;
            myTransform = transform;
            // Created here so PlaySound can play myAc through it.
            gsp = gameObject.AddComponent<GeneralSoundPlayer>();
            idleTimeLegacy = 5;
            waitBeforeNextIdleTime = idleTimeLegacy;
            animationNode = gameObject.GetComponentInChildren<AnimationHelper>().gameObject;
        }
    }

    void Start()
    {
        if(HideSeek_GameManager.instance == null) {
            // A result of 3 maps to HerrNIdle4, so the first clip is clip 1, 2 or 4 with equal
            // odds.
            int i = UnityEngine.Random.Range(1, 4); // 1 is included, 4 is not
            if (i == 1) {
                animationNode.animation.Play("HerrNIdle" + 1);
            } else if (i == 2) {
                animationNode.animation.Play("HerrNIdle" + 2);
            } else {
                animationNode.animation.Play("HerrNIdle" + 4);
            }
        }
    }

    void IdleLogic()
    {
        // When the countdown passes zero it restarts at once, so a new idle is tried every 5 s. If
        // a clip is still playing, that attempt is skipped.
        if (waitBeforeNextIdleTime < 0) {
            waitBeforeNextIdleTime = idleTimeLegacy;
            //play idle
            if (animationNode.animation.clip.name.Contains("Idle")) {
                if (!animationNode.animation.isPlaying) {
                    // Each branch picks one of the other two idle clips 50/50 via Range(1,3). For
                    // example, after HerrNIdle4 a roll of 1 gives HerrNIdle2 and a 2 gives
                    // HerrNIdle1. The names are tested in the order 1, 4, 2.
                    if (animationNode.animation.clip.name.Contains("" + 1)) {
                        if (UnityEngine.Random.Range(1, 3) == 1) {
                            animationNode.animation.Play("HerrNIdle" + 2);
                        } else {
                            animationNode.animation.Play("HerrNIdle" + 4);
                        }
                    } else if (animationNode.animation.clip.name.Contains("" + 4)) {
                        if (UnityEngine.Random.Range(1, 3) == 1) {
                            animationNode.animation.Play("HerrNIdle" + 2);
                        } else {
                            animationNode.animation.Play("HerrNIdle" + 1);
                        }
					
                    } else if (animationNode.animation.clip.name.Contains("" + 2)) {
                        if (UnityEngine.Random.Range(1, 3) == 1) {
                            animationNode.animation.Play("HerrNIdle" + 4);
                        } else {
                            animationNode.animation.Play("HerrNIdle" + 1);
                        }
                    } else {
                        // Reached for any other Idle clip, such as HerrNIdle3 after an
                        // interaction. It picks among clips 1, 2 and 4 as Start does.
                        int i = UnityEngine.Random.Range(1, 4); // 1 is included, 4 is not
                        if (i == 1) {
                            animationNode.animation.Play("HerrNIdle" + 1);
                        } else if (i == 2) {
                            animationNode.animation.Play("HerrNIdle" + 2);
                        } else {
                            animationNode.animation.Play("HerrNIdle" + 4);
                        }
                    }
                }
            }   
        } else {
            waitBeforeNextIdleTime -= Time.deltaTime;
            // The clip that plays becomes the clip, so the next idle is chosen against it.
            // During a round Awake leaves no animation node: Herr N is destroyed at the frame's end.
            if (animationNode != null) {
                foreach (AnimationState state in animationNode.animation) {
                    if (state.enabled) animationNode.animation.clip = state.clip;
                }
            }
        }
    }

    private GameObject RaycastHere (Vector3 v3)
    {
        GameObject hitObject = null;
        RaycastHit hit;		
        // Hits count within 1000 units. A miss returns null, which never equals myGameObject.
        if (Physics.Raycast (Camera.main.ScreenPointToRay (v3), out hit, 1000f))
            if (hit.collider.gameObject != null)
                hitObject = hit.collider.gameObject;
				
        return hitObject;
    }

    void Interact()
    {
        // Restarting the countdown keeps IdleLogic from replacing HerrNIdle3 for the next 5 s.
        waitBeforeNextIdleTime = idleTimeLegacy;
        // Rewind then Stop make HerrNIdle3 start from its first frame even if it was already
        // playing.
        animationNode.animation.Rewind();
        animationNode.animation.Stop();
        animationNode.animation.Play("HerrNIdle3");
        PlaySound();
    }

    void PlaySound()
    {
        // Every AudioSource on this object and its children is stopped and emptied before myAc
        // plays.
        AudioSource[] audios = myGameObject.GetComponentsInChildren<AudioSource>();
        foreach (AudioSource audio in audios) {
            audio.Stop();
            audio.clip = null;
        }
        if (myAc != null) {
            gsp.Play (myAc, 1f, 1f);
        }
    }

    void Update ()
    {
        // The mouse path runs only when there are no touches. With touches, the first touch
        // position is tested whenever the latch is clear.
        if(Input.touches.Length == 0)
        {
            if(Input.GetMouseButton(0))
            {
                if(!clicklean)
                {
                    clicklean = true;
                    if(RaycastHere(Input.mousePosition) == myGameObject)
                    {
                        Interact();
                    }
                }
            }
            else
            {
                clicklean = false;
            }
        }
        else if(!clicklean)
        {
            clicklean = true;
            if(RaycastHere(Input.touches[0].position) == myGameObject)
            {
                Interact();
            }
        }
        
        IdleLogic();
    }
}
