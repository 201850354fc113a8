/*
 * Runs the bubble-blowing instrument. Five child buttons report presses and releases here. The
 * first press stops the intro and spawns a bubble that grows every frame while any button is held,
 * and each press recolours it. When every button is up the bubble flies away; if it grows until it
 * says it is time to pop, it pops. Either ending resets the state through PrepareForNewBubble, so
 * the next press starts a new bubble.
 */
using UnityEngine;
using System.Collections;

public class Instrument : MonoBehaviour {
	
	GameObject[] buttons;
	public GameObject bubblePrefab;

	private float newBubbleSize;
	private bool growBubble;

	private Bubble bubbleScript;
	private BubblePippi bubblePippiScript;

    private AudioClip[] introSpeech;
	private bool introIsPlaying = true;

	// Use this for initialization
	void Start () {
        introSpeech = new AudioClip[]
        {
            Localizer.GetSound("010_00"),
            Localizer.GetSound("010_01")
        };

		// Child i becomes button i, which also selects that button's textures and continuous
		// sound.
		buttons = new GameObject[5]; 
		for(int i = 0; i < buttons.Length; i++) {
			buttons[i] = transform.GetChild(i).gameObject;
			buttons[i].GetComponent<Button>().SetData(i, this);
		}

		bubblePippiScript = GameObject.Find("BubblePippi").GetComponent<BubblePippi>();
		bubblePippiScript.SetPippiStateNormal();

		// Started by name so that StopIntro can stop it by name with StopCoroutine.
		StartCoroutine("PlayIntro");
        GameController.gameMusic = SFX.GetSFX("UnlocalizedSounds/Effects/Music_Masala_Rhythms");
	}

	IEnumerator PlayIntro () {
		yield return new WaitForSeconds(1f);

		GameObject.Find("PippiHeadPivot").animation.Play("PippiSpeak");

		// Only the first intro clip is played, and the routine waits its length plus a quarter
		// second.
		yield return new WaitForSeconds(PlayClip(introSpeech[0]) + 0.25f);

		StopIntro();
	}

	public float PlayClip(AudioClip clip) {
		GameController.PlaySoundInterruptable(clip);

		return clip.length;
	}

	// Update is called once per frame
	void Update () {
		if(growBubble) {
			if(bubbleScript != null) {
				// The bubble grows by 0.05 per frame, so its growth speed depends on frame rate:
				// about 3 per second at 60 fps.
				newBubbleSize += 0.05f;
				bubbleScript.updateSize(newBubbleSize);

				if(bubbleScript.TimeToPop()) {
					// State is reset before popping, so Update stops growing this bubble from the
					// next frame.
					PrepareForNewBubble();
					bubbleScript.popBubble();
				}
			}
		}
	}

	public void buttonReleased() {
		// Determine whether to release bubble
		bool releaseBubble = true;
		// Every button is checked; any one still pushed keeps the bubble growing.
		for(int i = 0; i < buttons.Length; i++) {
			if(buttons[i].GetComponent<Button>().IsPushed()) {
				releaseBubble = false;
			}
		}

		if(releaseBubble && bubbleScript != null && growBubble) {
			PrepareForNewBubble();
			bubbleScript.flyAway();
		}
	}

	public void buttonHit(int _buttonIndex) {
		if(introIsPlaying) {
			StopIntro();
		}

		if(!growBubble) {
			growBubble = true;

			GameObject newBubble = (GameObject) Instantiate(bubblePrefab);
			bubbleScript = newBubble.GetComponentInChildren<Bubble>();

			bubblePippiScript.SetPippiStateBlow();
		}

		// Every press recolours the bubble, including presses that join one already growing.
		bubbleScript.SetColor(_buttonIndex);
	}

	public void StopIntro() {
		introIsPlaying = false;

		GameController.StopSound();
		StopCoroutine("PlayIntro");

		GameObject.Find("PippiHeadPivot").animation.Play("PippiBack");
	}
	
	public void PrepareForNewBubble() {
		growBubble = false;
		newBubbleSize = 0f;

		bubblePippiScript.SetPippiStateNormal();
	}
	
	public void OnDestroy() {
        GameController.StopSound();
	}
}
