/*
 * Sets up and runs the dressing scene from the main camera. Start waits two end-of-frames before
 * the setup sequence. That sequence adds the sound player, prepares accessories, adds DressCloth
 * to every Clothes object and BoxColliders to every character renderer, then builds the clothes
 * line. Setup is followed by loading saved outfits and playing the intro line with the mouth
 * animation. EndGame saves outfits and hands off to HerrN, whose coroutine later calls LeaveGame.
 */
using UnityEngine;
using System.Collections;

public class DressMain : MonoBehaviour {
	
	public GameObject clothesLine;
	public GameObject annika;
	public GameObject tommy;
	public GameObject pippi;
	public GameObject herrN;
		
	private System.Collections.ArrayList clothes;
    public GeneralSoundPlayer gsp;
    private GameObject pippiMouth;
    
	private void Awake(){
	
			
	}	

	private void SetupScriptReferences(){
		gsp = gameObject.AddComponent<GeneralSoundPlayer>();
        // DressCloth and other scripts play through this shared gsp, so it needs several
        // simultaneous sources.
        gsp.numberOfSources = 18;
        // The path is fixed: Pippi/Body/Head/Mouth must exist, or setup fails here.
        pippiMouth = GameObject.Find("Pippi").transform.FindChild("Body").FindChild("Head").FindChild("Mouth").gameObject;
		clothes = new System.Collections.ArrayList();
		
		GameObject.Find("AccesoriesBucket").GetComponent<DressAccesoriesManager>().SetupAccesories();
		
		FindAllClothesAndPlayersAndSetup();
	}
    
	private void Start () {
        StartCoroutine(Wait2FramesThenAdd());   
	}
    
    private IEnumerator Wait2FramesThenAdd(){
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        SetupScriptReferences();       
        StartGame();
        StartCoroutine(PlayIntro());
    }
    
    private IEnumerator PlayIntro(){
        yield return new WaitForEndOfFrame();
        AudioClip ac = Localizer.GetSound("013_00");
        gsp.Play(ac, 1, 1);
        StartCoroutine(SpeakMouth(ac));
    }
    
    private IEnumerator SpeakMouth(AudioClip ac){
        pippiMouth.GetComponent<exSpriteAnimation>().Play("SpeakSprite");
        // Holds the speaking animation for exactly the clip length.
        yield return new WaitForSeconds(ac.length);
        pippiMouth.GetComponent<exSpriteAnimation>().Stop();
    }
	
	private void FindPlayers(){
		herrN = GameObject.Find("HerrN");
	}
	
	private void FindAllClothesAndPlayersAndSetup(){
		FindPlayers();
		object[] go = FindSceneObjectsOfType(typeof(GameObject));

		// Setup clothes
		foreach(object goo in go){
			GameObject temp = (GameObject)goo;
			if(temp.GetComponent<Clothes>() != null){
				// Every object carrying Clothes gets its drag behaviour here, including ones
				// DressCloth's Start will later destroy as not owned.
				clothes.Add(temp.AddComponent<DressCloth>());
			}
			if(temp.GetComponent<Character>() != null){
				Renderer[] renders = temp.GetComponentsInChildren<Renderer>();
				
				foreach(Renderer r in renders){
					r.transform.gameObject.AddComponent<BoxCollider>();
				}
			}
		}
		
			
		DressCloth[] dc =new DressCloth[clothes.Count];
		for(int i = 0; i < clothes.Count;i++){
			dc[i] = (DressCloth)clothes[i];
		}
		// Awake of the new component runs immediately, but its Start, which reads dressCloths,
		// runs later, so assigning the array on the next line is in time.
		DressClothesLine dcl = clothesLine.AddComponent<DressClothesLine>();
		dcl.dressCloths = dc;
		
	}

    public bool IsAClothClicked(){
        bool b = false;
        for(int i = 0; i < clothes.Count; i++){
            DressCloth dc = (DressCloth)clothes[i];
            if(dc.isClicked()){
                b = false;
                return true;
            }
        }
        return b;
    }
	
	private void StartGame()
	{
		LoadAll();
	}
	
	/// <summary>
	/// Outfits are saved before HerrN's exit starts, which leaves the scene after 1.35 s.
	/// </summary>
	public void EndGame(){
		SaveAll();
        herrN.GetComponentInChildren<DressHerrN>().RemoveClothesInAngerAndLeaveGame();
	}
    
    public void LeaveGame(){  
        GameObject.Find("GameBackButton").GetComponent<Transition>().Transit(true);
    }
	
	public void SaveAll(){
		// Objects are looked up again by name rather than taken from the inspector fields.
		tommy = GameObject.Find("Tommy");
		annika = GameObject.Find("Annika");
		pippi = GameObject.Find("Pippi");
		herrN = GameObject.Find("HerrN");
		Debug.Log("saving");
		
		
		tommy.GetComponent<Character>().SaveClothes();
		annika.GetComponent<Character>().SaveClothes();
		pippi.GetComponent<Character>().SaveClothes();		
	}
	
	private void LoadAll(){
		tommy = GameObject.Find("Tommy");
		annika = GameObject.Find("Annika");
		pippi = GameObject.Find("Pippi");
		herrN = GameObject.Find("HerrN");
		
		tommy.GetComponent<Character>().LoadClothes();
		annika.GetComponent<Character>().LoadClothes();
		pippi.GetComponent<Character>().LoadClothes();
	}
	
	
	private void Update () {
			
	}
}
