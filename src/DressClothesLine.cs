using UnityEngine;
using System.Collections;

public class DressClothesLine : MonoBehaviour {

    private GameObject myGameObject;
    private Transform myTransform;
    private Vector3 originalPosition;
    public DressCloth[] dressCloths;
    private GeneralSoundPlayer gsp;
    
    private void Awake(){
        gsp = gameObject.AddComponent<GeneralSoundPlayer>();
    }    
    private void Start () {   
        myGameObject = gameObject;
        myTransform = transform;
        originalPosition = myTransform.position;
        HangClothes();
        // Offsets from the already saved originalPosition, so GoToCenter slides the line back in
        // from the left.
        myTransform.Translate(-1200, 0,0);
        StartCoroutine(WaitThenCallMoveToCenter(0.5f));       
    }
    
    private IEnumerator WaitThenCallMoveToCenter(float s){
        yield return new WaitForSeconds(s);        
        // Delayed half a second, so each DressHangerSpot's Start has already stored its resting
        // rotation before this rotates it.
        MakeAllClothesSwing();
        GoToCenter();
        gsp.Play(SFX.GetSFX("UnlocalizedSounds/Effects/Clothes_slide_in"), 1, 1);
    }
    
    private void HangClothes(){
        RemoveEmptyAndRenameTheOthersAccordingly();
        foreach(DressCloth dc in dressCloths){
            dc.transform.parent.gameObject.AddComponent<DressHangerSpot>();
        }
    }
    
    private void PlaceClothesBetweenXmaxAndXmin(){
        float xPosMin = myTransform.FindChild("1").position.x;
        // Assumes spots are named "1" to the child count, which
        // RemoveEmptyAndRenameTheOthersAccordingly produces.
        float xPosMax = myTransform.FindChild(""+myTransform.GetChildCount()).position.x;
        float totalLenght = xPosMax-xPosMin;
        System.Collections.ArrayList spots = new System.Collections.ArrayList();
        for(int i = 0; i < myTransform.GetChildCount(); i++){
            spots.Add(myTransform.FindChild(""+(i+1)));
            Transform spot = (Transform)spots[spots.Count-1];
            Vector3 v = spot.position;
            // Spreads spots evenly from screen centre minus half the span. With min 0, max 300 and
            // 4 spots, the step is 75 and the offsets are −150, −75, 0 and +75 from centre.
            v.x = (Camera.main.ScreenToWorldPoint(new Vector3(Screen.width/2,0,0)).x)-(totalLenght/2);
            v.x += (totalLenght/myTransform.GetChildCount())*i;
            spot.position =  v;

        }
    }
    
    /// <summary>
    /// Spots without children are collected before renaming. Example: "1", "2" (empty), "3" become
    /// filled "1" and "3"; "3" is renamed "2" and the empty "2" is then destroyed.
    /// </summary>
    private void RemoveEmptyAndRenameTheOthersAccordingly(){
        System.Collections.ArrayList empty = new System.Collections.ArrayList();
        for(int i = 0; i < myTransform.GetChildCount(); i++){
            Transform spot = myTransform.FindChild(""+(i+1));
            if(spot.GetChildCount() == 0){
                empty.Add(spot);
            }
        }
        
        System.Collections.ArrayList filled = new System.Collections.ArrayList();
        for(int i = 0; i < myTransform.GetChildCount(); i++){
            Transform spot = myTransform.FindChild(""+(i+1));
            if(spot.GetChildCount() != 0){
                filled.Add(spot);
            }
        }

        for(int i = 0; i < filled.Count; i++){
            Transform spot = (Transform)filled[i];
            spot.gameObject.name = ""+(i+1);
        }
        RemoveTrash(empty);
    }
    
    private void RemoveTrash(System.Collections.ArrayList trash){
        for(int i = 0; i < trash.Count; i++){
            Transform g = (Transform)trash[i];
            // DestroyImmediate keeps the child count and names consistent for later FindChild
            // lookups in the same frame.
            DestroyImmediate(g.gameObject);
        }
    }
	  
    private void GoToCenter () {
		iTween.MoveTo(myGameObject, iTween.Hash("x",originalPosition.x, "y",originalPosition.y, "z", originalPosition.z, "time",1.35f, "easetype", iTween.EaseType.easeOutSine, "onComplete", "CompletedMoveToCenter"));
	}
    
    private void MakeAllClothesSwing(){
        foreach(DressCloth cl in dressCloths){
            if(cl != null){
                cl.transform.parent.Rotate(0,0,-45);
                cl.transform.parent.gameObject.GetComponent<DressHangerSpot>().SwingRotateToOriginalRotation();
            }
        }
    	}
    
    /// <summary>
    /// True as soon as any cloth reports it is held.
    /// </summary>
    public bool IsItemClicked(){
        bool b = false;
        foreach(DressCloth g in dressCloths){
            if(g.isClicked()){
                b = true;
                break;
            }
        }
        return b;
    }
    
    private void CompletedMoveToCenter(){
        TurnLogicOnDressClothsTo(true);
    }

    private void TurnLogicOnDressClothsTo(bool boolean){
        // This local array shadows the field and comes from the current children rather than from
        // the assigned list.
        DressCloth[] dressCloths = myGameObject.GetComponentsInChildren<DressCloth>();
        foreach(DressCloth dc in dressCloths){
            dc.enabled = boolean;
        }
        
    }
	
	private void Update () {
	    
	}
}
