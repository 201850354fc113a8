/*
 * Scene controller that other scripts reach through Camera.main. On Awake it locks autorotation to
 * the current landscape side, reads the saved level and replaces gravity. Start plays an
 * explanation clip while Pippi's mouth animates, and tapping the door ends the intro. Every frame,
 * Physics.gravity is rebuilt from device tilt, or from arrow keys in the editor, scaled by 300.
 * LateUpdate gives loose objects small random twists when gravity has changed. OnDestroy saves the
 * level and restores gravity and autorotation.
 */
using UnityEngine;
using System.Collections;

public class VisitMain : MonoBehaviour {

    public GameObject adolfWeightPrefab;

    private Vector3 originalGravity;

	/// <summary>
	/// The editor's simulated tilt. The arrow keys keep each value roughly in -1 to 1, though one
	/// frame's step can overshoot slightly.
	/// </summary>
	private float kX, kY;
	private float slapTimer;
	/// <summary>
	/// The interval, in seconds, between slap checks.
	/// </summary>
	private float slapTimerLegacy = 5F;
	private Vector3 lastSlapSituation = Vector3.zero;
    private int currentLevel;
	
    public GeneralSoundPlayer gsp;
	public GameObject ipadIcon;
	
    private VisitRiggidBodySpawner vrbs;
	
	/// <summary>
	/// Stays true until the door is clicked. VisitInviteVisitor ignores clicks while this is true.
	/// </summary>
	public bool intro = true;
	
	void Awake(){
        vrbs = GameObject.Find("RiggidBodySpawner").GetComponent<VisitRiggidBodySpawner>();


        //Force right screenOrientation for this scene. 
        //This condition have to be here!
        if (Screen.orientation == ScreenOrientation.LandscapeRight)
        {
            Screen.autorotateToLandscapeLeft = false;
            Screen.autorotateToLandscapeRight = true;
            Screen.autorotateToPortrait = false;
            Screen.autorotateToPortraitUpsideDown = false;
        }
        else
        {
            Screen.autorotateToLandscapeLeft = true;
            Screen.autorotateToLandscapeRight = false;
            Screen.autorotateToPortrait = false;
            Screen.autorotateToPortraitUpsideDown = false;
        }

       
		
		// This creates gsp here so it exists before Start's coroutine plays through it.
		SetupScriptReferences();
	}
	
	private bool clicklean;
	void Start () {
        StartCoroutine(PlayExplenation());
	}
	
	IEnumerator PlayExplenation(){
		yield return new WaitForEndOfFrame();
		
		AudioClip ac = Localizer.GetSound("011_05");
		gsp.Play(ac, 1, 1);
		StartCoroutine(SpeakForThisLong(ac));
		
		// The icon is removed once the explanation clip has had time to finish.
		StartCoroutine(RemoveIpadIconAfterThisLong(ac.length));
	}
	
	IEnumerator RemoveIpadIconAfterThisLong(float s){
		yield return new WaitForEndOfFrame();
		yield return new WaitForSeconds(s);
		// If the intro click has already destroyed the icon, Unity's null check fails and the
		// follow-up line is skipped.
		if(ipadIcon != null){
		
			StartCoroutine(LerpDestroyThis(ipadIcon));
			
			if(UnityEngine.Random.Range(1, 3) == 1){
			    AudioClip ac = Localizer.GetSound("011_00_1");
			    gsp.Play(ac, 1, 1);
			    StartCoroutine(SpeakForThisLong(ac));
			}else{
			    AudioClip ac = Localizer.GetSound("011_00_2");
			    gsp.Play(ac, 1, 1);
			    StartCoroutine(SpeakForThisLong(ac));
			}
			
		}
	}
	
	/// <summary>
	/// Pippi's mouth plays for the clip's length and then stops only if the clip was not replaced.
	/// </summary>
	public IEnumerator SpeakForThisLong(AudioClip ac){
		GameObject mouth = GameObject.Find("Characters").transform.FindChild("Pippi").FindChild("Body").FindChild("Head").FindChild("Mouth").gameObject;
        mouth.GetComponent<exSpriteAnimation>().Play("SpeakSprite");
        yield return new WaitForSeconds(ac.length);

        //Extracted all that gets AudioSource from the build in sounds. If not stop is triggered 
        //when cliking on the door.
        AudioSource[] asrcs = gameObject.GetComponentsInChildren<AudioSource>();
        foreach(AudioSource asrc in asrcs){
            // The mouth only stops if this clip is still the source's clip. If another sound replaced
            // it, the speaking state is left to whoever started that sound.
            if(asrc.clip != null && asrc.clip == ac){
			    mouth.GetComponent<exSpriteAnimation>().Stop();
            }
        }
	}
	
	public void PlayInGsp(AudioClip ac){
		// Clearing every source's clip means an earlier SpeakForThisLong no longer finds its clip
		// and leaves the mouth alone.
		AudioSource[] asrcs = gameObject.GetComponentsInChildren<AudioSource>();
        foreach(AudioSource asrc in asrcs){
          asrc.Stop();
          asrc.clip = null;
        }

		gsp.Play(ac, 1, 1);
	}

	
	void SetupScriptReferences(){
		gsp = gameObject.AddComponent<GeneralSoundPlayer>();
		GetCurrnentLoadedLevel();
		SetupGravity();
	}
	
	void GetCurrnentLoadedLevel(){
		// PlayerPrefs.GetInt returns 0 when the key has never been saved.
		currentLevel = PlayerPrefs.GetInt("Visit");
	}
	
	public void AddLevelToCurrentLevel(int nextLevel){
		currentLevel = nextLevel;
		
		// Levels above 3 wrap to 0. For example, nextLevel 4 saves 0 and nextLevel 2 saves 2.
		if(currentLevel > 3)
			currentLevel = 0;	
		
		PlayerPrefs.SetInt("Visit", currentLevel);
	}
	
    public int GetCurrentLevel()
    {
        return currentLevel;
    }

    void SetupGravity()
    {
        originalGravity = Physics.gravity;
        // This value only holds until the first Update, which overwrites gravity from the tilt.
        // originalGravity is kept so OnDestroy can restore it.
        Physics.gravity = new Vector3(0, -300, 0);
    }
    void SetupOriginalGravity()
    {
        Physics.gravity = originalGravity;
    }
	
	void FixedUpdate(){
		if(intro && Input.GetMouseButton(0)){
		
    		RaycastHit[] hits;
    		hits = Physics.RaycastAll(Camera.main.ScreenPointToRay(Input.mousePosition), 1500F);
			
		    foreach(RaycastHit h in hits){
		        // Any collider whose name contains "CloseDoor" ends the intro, silences the
		        // sources on this object, stops Pippi's mouth and removes the icon.
		        if(h.collider.gameObject.name.Contains("CloseDoor")){
					intro = false;
					
					AudioSource[] asrcs = gameObject.GetComponentsInChildren<AudioSource>();
        			foreach(AudioSource asrc in asrcs){
            			asrc.Stop();
            			asrc.clip = null;
        			}

					GameObject mouth = GameObject.Find("Characters").transform.FindChild("Pippi").FindChild("Body").FindChild("Head").FindChild("Mouth").gameObject;
        			mouth.GetComponent<exSpriteAnimation>().Stop();

					if(ipadIcon != null){
						Destroy(ipadIcon);
					}
					
					
					
		        }
		    }
		}
	}
	
	IEnumerator LerpDestroyThis(GameObject gObject){
		yield return new WaitForEndOfFrame();
		// The icon drops to y = -1000 over 0.85 seconds and is destroyed after 1 second, once the
		// tween is done.
		iTween.MoveTo(gObject , iTween.Hash("y", -1000F, "time", 0.85F, "easetype", iTween.EaseType.easeOutBounce));
		yield return new WaitForSeconds(1F);
		Destroy(gObject);
	}
	
	void Update () {

        DeviceAcceleration();
	}
	
	void LateUpdate(){
		SlapLogic();
	}

    /// <summary>
    /// Sets Physics.gravity from the device acceleration, or from the simulated vector in the editor.
    /// </summary>
    void DeviceAcceleration(){

        // Example: a tilt of (0.5, -1) gives a gravity of (150, -300, 0).
        Physics.gravity = PhysicalDeformation();

        // In the editor, the arrow-key vector replaces the device vector.
        if(Application.isEditor){
            //override Physics gravity with kinputs. But PhysicalDeformation is the accual gravity in the scene.
            KeySimulationOfAcceleration();
        }
    }

    public void SlapLogic()
    {

        // Every 5 seconds, a slap happens only if gravity is nonzero and differs from the last
        // slapped value. The timer resets either way.
        if (slapTimer > slapTimerLegacy)
        {


            if (Physics.gravity != Vector3.zero)
            {
                if (lastSlapSituation != Physics.gravity)
                {
                    lastSlapSituation = Physics.gravity;
                    SlapRotationsOnLooseObjects();
                }

            }

            slapTimer = 0F;

        }
        else
        {
            slapTimer += Time.deltaTime;
        }

        

    }
	
    void KeySimulationOfAcceleration(){

		    // A held arrow moves its axis by deltaTime, so reaching full tilt from zero takes
		    // about a second.
		    if(Input.GetKey(KeyCode.UpArrow) && kY < 1){
		
			    kY += Time.deltaTime;
		
		    }
		    if(Input.GetKey(KeyCode.DownArrow) && kY > -1){
		
			    kY -= Time.deltaTime;
		
		    }
		
		    if(Input.GetKey(KeyCode.LeftArrow) && kX > -1){
		
			    kX -= Time.deltaTime;
		
		    }
		    if(Input.GetKey(KeyCode.RightArrow) && kX < 1){
		
			    kX += Time.deltaTime;
		
		    }
		
		    if(Input.GetKeyDown(KeyCode.Space)){
		
			    ResetRotationsOnLooseObjects();
		
		    }
		
		    Physics.gravity = SimulateIosAcceleration();
	}
	
	public Vector3 GetSimulatedVector(){
		// Returns the raw key tilt without the 300 scale.
		return new Vector3(kX, kY, 0F);
	}
	
    //The simulated device accelleration
	private Vector3 SimulateIosAcceleration(){
		Vector3 acceleration = new Vector3(0, 0, 0);
		acceleration.x = kX;
		acceleration.y = kY;
		// Example: kX 1 and kY -0.5 give (300, -150, 0). z stays 0, so gravity lies in the screen
		// plane.
		acceleration *= 300F;
		return acceleration;
	}

    //the physyical device accelleration
    private Vector3 PhysicalDeformation()
    {
        Vector3 acceleration = new Vector3(0, 0, 0);
        // Every branch copies x and y the same way. The LandscapeRight branches also log the
        // orientation.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            //if iPhone player
            if (Screen.orientation == ScreenOrientation.LandscapeRight)
            {
                acceleration.x = Input.acceleration.x;
                Debug.Log(Screen.orientation);
                acceleration.y = Input.acceleration.y;
            }
            else
            {
                acceleration.x = Input.acceleration.x;
                acceleration.y = Input.acceleration.y;
            }
        }
        else{
            if (Screen.orientation == ScreenOrientation.LandscapeRight)
            {
                acceleration.x = Input.acceleration.x;
                Debug.Log(Screen.orientation);
                acceleration.y = Input.acceleration.y;
            }
            else
            {
                acceleration.x = Input.acceleration.x;
                acceleration.y = Input.acceleration.y;
            }
        }
		acceleration *= 300F;
		return acceleration;
	}
	
	void ResetRotationsOnLooseObjects(){
		Transform looseObjects = GameObject.Find("LooseObjects").transform;
		// Only direct children with a Rigidbody are reset. Their rotation is zeroed and their
		// position is kept.
		for(int i = 0; i < looseObjects.GetChildCount(); i++){

            if(looseObjects.GetChild(i).gameObject.GetComponent<Rigidbody>() != null){
                looseObjects.GetChild(i).transform.rotation = Quaternion.Euler(Vector3.zero);
			}
		}
	}
	
	/// <summary>
	/// Direct children with a non-kinematic Rigidbody, other than Drawers, are turned 1 degree
	/// either way about z. The children of a "Curtains" object without a Rigidbody are treated the
	/// same, with no Drawer check.
	/// </summary>
	public void SlapRotationsOnLooseObjects(){
		Transform looseObjects = GameObject.Find("LooseObjects").transform;
		for(int i = 0; i < looseObjects.GetChildCount(); i++){

            if(looseObjects.GetChild(i).gameObject.GetComponent<Rigidbody>() != null){

                if(looseObjects.GetChild(i).gameObject.GetComponent<Rigidbody>().isKinematic == false){
                    
                    if(looseObjects.GetChild(i).gameObject.name.Contains("Drawer")){
                        continue;
                    }
                    
                    if(UnityEngine.Random.Range(0, 2) == 1){
                        looseObjects.GetChild(i).transform.Rotate(0, 0, 1);
                    }else{
                        looseObjects.GetChild(i).transform.Rotate(0, 0, -1);
                    }
                }

			}else if(looseObjects.GetChild(i).gameObject.name.Contains("Curtains")){
                for(int j = 0; j < looseObjects.GetChild(i).GetChildCount(); j++){
                    if(looseObjects.GetChild(i).GetChild(j).gameObject.GetComponent<Rigidbody>() != null){

                        if(looseObjects.GetChild(i).GetChild(j).gameObject.GetComponent<Rigidbody>().isKinematic == false){
                            if(UnityEngine.Random.Range(0, 2) == 1){
                                looseObjects.GetChild(i).GetChild(j).transform.Rotate(0, 0, 1);
                            }else{
                                looseObjects.GetChild(i).GetChild(j).transform.Rotate(0, 0, -1);
                            }
                        }

                    }
                }
            }

		}
	}

    protected void OnDestroy()
    {
        // The spawner's next level is saved through the same wrap rule, and the gravity captured
        // in SetupGravity is restored.
        AddLevelToCurrentLevel(vrbs.nextLevel);
        SetupOriginalGravity();


        // Both landscape sides are allowed again after the scene ends.
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;
    }




}
