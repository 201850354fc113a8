/*
 * Has the Pippi character throw a random porcelain piece on a timer and whenever no pieces remain.
 * Update counts juggleObjectTimer down while the game is running; when it expires,
 * PlayThrowAnimation picks the piece type, shows that vase sprite in Pippi's hand, starts the
 * throw animation and a voice line, and arms langaKrukan with a short aniTimer. When aniTimer runs
 * out, SpawnJuggleObject instantiates the chosen prefab at the vase, pushes it upward with random
 * spin and clears porsaLineType back to 0. The live-piece check reads JuggleMain's
 * juggleObjectHistory.
 */
using UnityEngine;
using System.Collections;

public class JuggleObjectSpawner : MonoBehaviour {

	public GameObject juggleObjectPorsalineMing;
	public GameObject juggleObjectPorsalineAngelica;
	
	
	public GameObject juggleObjectPorsalineUrn;
	public GameObject juggleObjectPorsalineVase;
	public GameObject juggleObjectPorsalinePot;
	
	public GameObject juggleObjectPorsalineOctupus;
	public GameObject juggleObjectPorsalinePlate;
	
	public GameObject juggleObjectPorsalineDish;
	
	JuggleMain jm;
	
	Animation pippiAnimation;
	GameObject pippi;
	GameObject positionOfPippiKruka;
	
	bool langaKrukan = false;
	
	/// <summary>
	/// 0 means no throw pending; 1 to 8 select a prefab. PlayThrowAnimation sets it and
	/// SpawnJuggleObject clears it.
	/// </summary>
	int porsaLineType = 0;
	
	GeneralSoundPlayer gsp;
	
	int checkerInt;
	
	void Start(){
		SetupScriptReferences();
	}
	
	void SetupScriptReferences(){
		gsp = gameObject.AddComponent<GeneralSoundPlayer>();
		jm = Camera.main.gameObject.GetComponent<JuggleMain>();
		// Starts with the full interval, replacing the field's initial 3.
		juggleObjectTimer = juggleObjectTimeInterval;
		pippi = GameObject.Find ("Pippi").gameObject;
		pippiAnimation = pippi.transform.FindChild("Body").gameObject.animation;
		positionOfPippiKruka = pippi.transform.FindChild ("Body").FindChild("Vase").gameObject;
	}
	

	
	float juggleObjectTimer = 3;
	public float juggleObjectTimeInterval = 15;
	
	GameObject SpawnJuggleObject(){
		GameObject g = SetupJuggleObject();
		gsp.Play (SFX.GetSFX("UnlocalizedSounds/Effects/VAS_swish"), 1f, 1f);
		AddForceToJuggleObject(g);
		porsaLineType = 0;
		return g;
	}
	
	/// <summary>
	/// Type 1 is Ming, 2 Urn, 3 Angelica, 4 Vase, 5 Pot, 6 Dish, 7 Octupus, and any other value
	/// gives Plate.
	/// </summary>
	GameObject SetupJuggleObject(){
		GameObject g = null;
		
		if(porsaLineType == 1){
			g = Instantiate(juggleObjectPorsalineMing) as GameObject;
		}else if(porsaLineType == 2){
			g = Instantiate(juggleObjectPorsalineUrn) as GameObject;
		}else if(porsaLineType == 3){
			g = Instantiate(juggleObjectPorsalineAngelica) as GameObject;
		}else if(porsaLineType == 4){
			g = Instantiate(juggleObjectPorsalineVase) as GameObject; 
		}else if(porsaLineType == 5){
			g = Instantiate(juggleObjectPorsalinePot) as GameObject;
		}else if(porsaLineType == 6){
			g = Instantiate(juggleObjectPorsalineDish) as GameObject;
		}else if(porsaLineType == 7){
			g = Instantiate(juggleObjectPorsalineOctupus) as GameObject;
		}else{
			g = Instantiate(juggleObjectPorsalinePlate) as GameObject;
		}	
		
		// The collider stays off while the piece is placed at the vase; AddForceToJuggleObject
		// turns it back on after pushing.
		g.GetComponent<Collider>().enabled = false;
		g.transform.position = positionOfPippiKruka.transform.position;
		return g;
	}
	
	void AddForceToJuggleObject(GameObject j){
		// Integer arguments select the int overload, so the multiplier is 300000 to 399999.
		j.rigidbody.AddForce(RotationalSpin(j) * (Random.Range (300000, 400000)));
		j.GetComponent<Collider>().enabled = true;
	}
	
	/// <summary>
	/// Direction is up with x from -1 to 0, so pieces go up and to the left; the start spin is set
	/// from -26 to 25.
	/// </summary>
	Vector3 RotationalSpin(GameObject j){
	
		Vector3 v = Vector3.up;
		v.x = Random.Range (-1f,0f);
		
		j.GetComponent<JuggleObject>().rotationalFactor = Random.Range (-26f, 25f);
		
		return v;
	}

	bool IsThereJuggleObjects(){
		bool isAny = false;
		
		for (int i = 0; i < jm.juggleObjectHistory.Count; i++) {
			GameObject j = (GameObject)jm.juggleObjectHistory[i];
			// Destroyed pieces compare equal to null under Unity's object equality, so only live
			// ones count.
			if(j != null){
				isAny = true;
			}
		}
		
		return isAny;
	}
	
	void FixedUpdate(){
	
	}
	
	void Update(){	
		if(!(Camera.main.gameObject.GetComponent<JuggleMain>().gameOver)){
			// Game over holds the timer at its full value, so after a restart the first regular
			// throw waits a whole interval.
			if(juggleObjectTimer < 0){
				juggleObjectTimer = juggleObjectTimeInterval;
				PlayThrowAnimation();
			}else{
				juggleObjectTimer -= Time.deltaTime;
			}
		}else{
			juggleObjectTimer = juggleObjectTimeInterval;
		}
		
		if(langaKrukan){
			if(aniTimer < 0){
				
				// The spawn waits until a type is set, then disarms.
				if(porsaLineType != 0){
					SpawnJuggleObject();
					langaKrukan = false;
				}
			}else{
				aniTimer -= Time.deltaTime;
			}
		}
		
		// With no live pieces a throw starts at once, unless Pippi's animation is still playing,
		// and the regular timer restarts.
		if(!IsThereJuggleObjects()){
			
			if(!jm.gameOver){
				if(!pippiAnimation.isPlaying){
					PlayThrowAnimation();
				}
				juggleObjectTimer = juggleObjectTimeInterval;
			}
		}
	}
	
	float aniTimer = 0.22f;
	
	void PlayThrowAnimation(){
		exSpriteAnimation exa = pippiAnimation.transform.FindChild("Head").FindChild("Mouth").gameObject.GetComponent<exSpriteAnimation>();
		exa.Stop ();
		
		exSprite exs = positionOfPippiKruka.GetComponent<exSprite>();
		
		// Integer Range(1,40) makes Dish a 1-in-39 pick; the other branch turns 6 into 7, so
		// Octupus is twice as likely as types 1 to 5 and 8.
		if(Random.Range (1,40) == 1){
			porsaLineType = 6;
		}else{
			porsaLineType = Random.Range (1,9);
			if(porsaLineType == 6){
				porsaLineType = 7;
			}
		}
		
		// The atlas must contain sprites named Vase1 to Vase8.
		int index = exs.atlas.GetIndexByName("Vase"+porsaLineType);
		exs.SetSprite(exs.atlas, index, false);
		
		pippiAnimation.Play("throw");
		langaKrukan = true;
		aniTimer = 0.21f;
		
		
		
		AudioClip mouthAudio = null;
		
		// 1 to 4; the ready flag overrides it once, plays clip 2 and clears itself.
		int rand = Random.Range (1,5);
		
		if(Camera.main.gameObject.GetComponent<JuggleMain>().GetYouReady()){
			Camera.main.gameObject.GetComponent<JuggleMain>().SetAreYouReady(false);
			mouthAudio = Localizer.GetSound ("021_01_2");
		}else if(rand == 1){
			mouthAudio = Localizer.GetSound ("021_01_1");
		}else if(rand == 2){
			mouthAudio = Localizer.GetSound ("021_01_2");
		}else if(rand == 3){
			mouthAudio = Localizer.GetSound ("021_01_3");
		}else{
			mouthAudio = Localizer.GetSound ("021_01_4");
		}
		
		
		
		gsp.Play (mouthAudio, 1f, 1f);
		exa.Play("SpeakSprite");
		
		// Stops the mouth animation when the voice clip ends.
		StartCoroutine(PlayStopSpeakAnimation(mouthAudio.length, exa));
		
	}
	
	IEnumerator PlayStopSpeakAnimation(float s, exSpriteAnimation exa){
		yield return new WaitForSeconds(s);
		exa.Stop ();
	}
	
	void LateUpdate(){
	
	}
}
