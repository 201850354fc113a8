/*
 * Shows the clothing sprite on HerrN and runs his exit. PutCloth picks the atlas sprite named "HN"
 * plus the cloth's object name and makes the renderer visible; the renderer stays hidden from
 * Start until then. RemoveClothesInAngerAndLeaveGame drops every accessory under the root, plays a
 * sound and animation if he is wearing something, and asks DressMain to leave after 1.35 s.
 */
using UnityEngine;
using System.Collections;

public class DressHerrN : MonoBehaviour {
	
	public Texture2D[] herrNClothes;
	private exSprite eSprite;
	private GameObject myGameObject;
	private Transform myTransform;
	private GeneralSoundPlayer gsp;
	
	private void Awake(){
		gsp = gameObject.AddComponent<GeneralSoundPlayer>();

	}
	// Use this for initialization
	void Start () {
		myGameObject = gameObject;
		myTransform = transform;
		eSprite = myGameObject.GetComponent<exSprite>();
		eSprite.renderer.enabled = false;
	}
	
	public void PutCloth(string s){
		eSprite.renderer.enabled = true;
		int tempIndx = eSprite.atlas.GetIndexByName("HN"+s);
		eSprite.SetSprite(eSprite.atlas,tempIndx,false);
	}
	public void RemoveClothesInAngerAndLeaveGame(){
		DressAssesories[] assesories = myGameObject.transform.root.gameObject.GetComponentsInChildren<DressAssesories>();	
		foreach(DressAssesories da in assesories){
			da.RemoveWithFallToGroundEffect();
		}
		ThrowClothesOff();
	}
	
	private void ThrowClothesOff(){
		if(eSprite.renderer.enabled){
			// Range(0,7) returns 0 to 6. Values 0 to 3 pick HN1 to HN4, 5 picks HN5, and 4 or 6
			// fall to HN6.
			int tempInt = UnityEngine.Random.Range(0,7);
			if(tempInt == 0)
				gsp.Play(Guttural.GetGuttural("UnlocalizedSounds/HerrN/HN1",false), 1,1);
			else if(tempInt == 1)
				gsp.Play(Guttural.GetGuttural("UnlocalizedSounds/HerrN/HN2",false), 1,1);
			else if(tempInt == 2)
				gsp.Play(Guttural.GetGuttural("UnlocalizedSounds/HerrN/HN3",false), 1,1);
			else if(tempInt == 3)
				gsp.Play(Guttural.GetGuttural("UnlocalizedSounds/HerrN/HN4",false), 1,1);
			else if(tempInt == 5)
				gsp.Play(Guttural.GetGuttural("UnlocalizedSounds/HerrN/HN5",false), 1,1);
			else
				gsp.Play(Guttural.GetGuttural("UnlocalizedSounds/HerrN/HN6",false), 1,1);
				
			myTransform.parent.gameObject.animation.Play();
			StartCoroutine(CompleteThrowingOffClothes(1.35f));
		}
		else
			StartCoroutine(CompleteThrowingOffClothes(1.35f));
	}
	
	private IEnumerator CompleteThrowingOffClothes(float s){
		yield return new WaitForSeconds(s);
		Camera.main.gameObject.GetComponent<DressMain>().LeaveGame();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
