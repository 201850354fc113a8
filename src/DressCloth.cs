/*
 * Turns each owned clothing object into a draggable item that can be put on a character, fed to
 * LillaG, or given to HerrN. Update reads the mouse each frame. A press runs a raycast pick
 * filtered by texture alpha, holding the button drags the cloth, and releasing it decides the drop
 * target. Every outcome ends in GoBackToOriginalPosition, which strips the colliders during the
 * return tween. The tween's completion callback then rebuilds the colliders and shows the
 * renderers again. The clicked flag is shared with DressMain and DressClothesLine, which poll it
 * to know whether any cloth is being held.
 */
using UnityEngine;
using System.Collections;

public class DressCloth : MonoBehaviour {
	
	private GameObject myGameObject;
	private Transform myTransform;
	/// <summary>
	/// World position captured at setup; every return tween aims here.
	/// </summary>
	public Vector3 originalposition;
	private Color originalColor;
	private bool clicked = false;
	private GameObject colorFade;
	private DressAccesoriesManager dam;
	
	private void Start () {
		if(Owned())
			SetupScriptReferneces();
		else {
			// Destroy waits for the frame's end; this frame's Update must not run without references.
			enabled = false;
			Destroy(gameObject);
		}
		
	}
	
	private bool Owned(){
		// Clothing that the bonus-item store does not report as found is removed in Start.
		return BonusItemsManager.ClothingItemIsFound(gameObject.name);
	}
	
	
	private void SetupScriptReferneces () {
		
		myGameObject = gameObject;
		myTransform = transform;
		// Captured before any tween moves the cloth, so this is the hanger position.
		originalposition = myTransform.position;
		AddCollidersToAllChildrensWithARenderer();
		// Must run after AddCollidersToAllChildrensWithARenderer. Each renderer object then holds
		// a collider, so each loses the first collider found and gets a fresh MeshCollider.
		// DestroyImmediate removes it at once rather than at the end of the frame.
		SetupMeshCollider();
		dam = GameObject.Find("AccesoriesBucket").GetComponent<DressAccesoriesManager>();
		SetAllRendersTo(true);
	}
	
	private void SetupMeshCollider(){
		Renderer[] renders = myGameObject.GetComponentsInChildren<Renderer>();
		foreach(Renderer r in renders){
			if(r.gameObject.GetComponent<Collider>() != null){
				DestroyImmediate(r.gameObject.GetComponent<Collider>());
				r.gameObject.AddComponent<MeshCollider>();
			}
		}
	}
	
	private void SetupColorFade(){
		colorFade = GameObject.CreatePrimitive(PrimitiveType.Cube);
		colorFade.transform.parent = myTransform;
		// Places the helper cube 600 units along local x, away from the cloth itself.
		colorFade.transform.Translate(600,0,0);
		colorFade.renderer.material.color = myTransform.GetChild(0).gameObject.renderer.material.color;
		colorFade.AddComponent<DressColorFade>();
		originalColor = myTransform.GetChild(0).gameObject.renderer.material.color;
		// Forces the cloth's colour to full opacity and gives the helper cube the same colour.
		originalColor.a = 1;
		myTransform.GetChild(0).gameObject.renderer.material.color = originalColor;
		colorFade.renderer.material.color = originalColor;
	}
	
	public void ColorFadeTo(Color c){
	}
	
	public bool IsClicked(){
		return clicked;
	}
	
	private void AddCollidersToAllChildrensWithARenderer(){
		Renderer[] renders = myGameObject.GetComponentsInChildren<Renderer>();
		foreach(Renderer r in renders){
			r.gameObject.AddComponent<MeshCollider>();
		}
	}
	
	/// <summary>
	/// Disabling rather than destroying keeps the colliders on the objects, so they can be switched
	/// back on without rebuilding them.
	/// </summary>
	private void TurnAllColliders(bool boolean){
		Collider[] colliders = myGameObject.GetComponentsInChildren<Collider>();
		foreach(Collider col in colliders){
			col.enabled = boolean;
		}
	}
	
	/// <summary>
	/// Destroy is deferred to the end of the frame, so the colliders disappear after the current
	/// frame's raycasts.
	/// </summary>
	private void RemoveAllColliders(){
		Collider[] colliders = myGameObject.GetComponentsInChildren<Collider>();
		foreach(Collider col in colliders){
			Destroy(col);
		}
	}
	
	/// <summary>
	/// List.Contains needs an exact "Temp" name to switch modes, while the inner test matches any
	/// name containing "Temp". With children "Temp" and "Shirt", a call with true shows "Temp" and
	/// hides "Shirt". A call with false hides both.
	/// </summary>
	private void SetAllRendersTo(bool boolean){
		Renderer[] renders = myGameObject.GetComponentsInChildren<Renderer>();
		System.Collections.Generic.List<string> rendersNames = new System.Collections.Generic.List<string>();
		foreach(Renderer r in renders){
            rendersNames.Add(r.gameObject.name);
		}

		if(rendersNames.Contains("Temp")){	
			foreach(Renderer r in renders){
				if(!r.gameObject.name.Contains("Temp"))
					r.enabled = false;
				else
					r.enabled = boolean;
			}
		} 

		else {
			foreach(Renderer r in renders)
				r.enabled = boolean;
		}

	}
	 
	private void GoBackToOriginalPosition(){
		// Without colliders the cloth cannot be grabbed or hit while it flies back home.
		RemoveAllColliders();
		// iTween sends onComplete to this game object after 0.35 s, which calls
		// MoveToOriginalPositionComplete.
		iTween.MoveTo(myGameObject, iTween.Hash("x",originalposition.x, "y",originalposition.y, "z", originalposition.z, "time",0.35f, "easetype", iTween.EaseType.easeOutSine, "onComplete", "MoveToOriginalPositionComplete"));
	}
	
	private void MoveToOriginalPositionComplete(){
		// Restores what DressPlayer and the vanish paths removed, so the cloth hangs visible and
		// grabbable again.
		AddCollidersToAllChildrensWithARenderer();
		SetAllRendersTo(true);
		ColorFadeTo(originalColor);
	}
	
	public void ColorToOriginalColor(){
		ColorFadeTo(originalColor);
	}
	// IS CLOTH CURRENTLY HOLD?
	public bool isClicked(){
		return clicked;
	}
	
	private void InitialMouseInteraction(){
	// Once this cloth sets clicked, the guard stops further picks while the button stays down.
	if(!Camera.main.gameObject.GetComponent<DressMain>().IsAClothClicked()){ // if we don't have any other cloth active
		RaycastHit[] hits = Physics.RaycastAll(Camera.main.ScreenPointToRay(Input.mousePosition), 1000f);
		//sort hits so the child with lowest hanger placement will be hit first
		hits = SortAfterHangerPlacement(hits);
			foreach(RaycastHit h in hits){
				if(h.collider.transform.IsChildOf(myTransform)){ // is cloth
					Texture2D tex = h.collider.gameObject.renderer.material.mainTexture as Texture2D;
					// Transparent texels are ignored, so a click in an empty area of the cloth's
					// quad passes through to whatever lies behind it.
					if(tex.GetPixel((int)(h.textureCoord.x * tex.width), (int)(h.textureCoord.y * tex.height)).a != 0){
                        clicked = true;
                        Camera.main.gameObject.GetComponent<DressMain>().gsp.Play(SFX.GetSFX("UnlocalizedSounds/Effects/Clothes_on_2"), 1, 1);
						// Switching off the held cloth's colliders keeps it out of the raycasts
						// made while dragging and on release.
						TurnAllColliders(false);
						break;
					}
				}
				else if(h.collider.transform.root.gameObject.name.Equals("ClothesLine")){
					Texture2D tex = h.collider.gameObject.renderer.material.mainTexture as Texture2D;
					if(tex != null){
						if(tex.GetPixel((int)(h.textureCoord.x * tex.width), (int)(h.textureCoord.y * tex.height)).a != 0)
							break;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Orders hits by ascending z of each collider's grandparent, which is the hanger spot. Hits
	/// sharing one z keep their original order. If any hit lacks a grandparent, the array is
	/// returned unsorted. Example: grandparent z values 5, 2, 5 give the order 2, 5, 5.
	/// </summary>
	private RaycastHit[] SortAfterHangerPlacement(RaycastHit[] hits){
		
		System.Collections.ArrayList depths = new System.Collections.ArrayList();
		
		foreach(RaycastHit h in hits){
			if(h.collider.transform.parent != null && h.collider.transform.parent.parent != null){
				if(!depths.Contains(h.collider.transform.parent.parent.position.z))
					depths.Add(h.collider.transform.parent.parent.position.z);
			}
			else
				return hits;
		}
		
		// Each hit matches exactly one depth, so the rebuilt list has as many entries as hits.
		depths.Sort();

		
		System.Collections.ArrayList sortedHits = new System.Collections.ArrayList();
		
		for(int i = 0; i < depths.Count; i++){
			float depth = (float)depths[i];
			foreach(RaycastHit h in hits){
				if(h.collider.transform.parent.parent.position.z == depth){
					sortedHits.Add(h);
				}
			}
		}
	
		RaycastHit[] sorted =  new RaycastHit[hits.Length];
		for(int i = 0; i < sorted.Length; i++){
			sorted[i] = (RaycastHit)sortedHits[i];
		}	
		return sorted;
	}
	
	/// <summary>
	/// Runs every frame while the button is held, after InitialMouseInteraction may have set
	/// clicked in the same frame.
	/// </summary>
	private void OnClickHold(){
		if(clicked){
			MakeClothFollowMouse();
			AttemptVanishClothing();
		}
	}
	
	/// <summary>
	/// The first hit on a character sets chara, so the drop dresses a character whatever lies behind
	/// it. Drops onto LillaG or HerrN still fall through to that check.
	/// </summary>
	private void OnClickRelease(){
		if(clicked){
			// Cleared first so the release is handled once even if later steps tween or vanish the
			// cloth.
			clicked = false;
			RaycastHit[] hits = Physics.RaycastAll(Camera.main.ScreenPointToRay(Input.mousePosition), 1000f);
			Character chara = null;
			
			foreach(RaycastHit h in hits){
				if(chara == null)
					chara = h.collider.transform.root.gameObject.GetComponent<Character>();
				if(h.collider.gameObject.name.Contains("LillaG")){
					GameObject.Find("LillaG").GetComponent<DressSimpleAnimation>().PlayAnimation();
					VanishClothing();
					
				}
				else if(h.collider.transform.parent != null && h.collider.transform.parent.gameObject.name.Contains("HerrN")){
					DressHerrN();
				}
			} // foreach hit
			
			if(chara != null)
                DressPlayer(chara);
            else
                OnReleaseMissedPlayer();
		} // if click
	}	
		
	private void MakeClothFollowMouse(){
		Vector3 v = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		v.z = myTransform.position.z;
		// Lerp factor is smoothDeltaTime × 10. At 60 fps that is about 0.167, so the cloth closes
		// roughly a sixth of the remaining gap each frame and trails the pointer.
		myTransform.position = Vector3.Lerp(myTransform.position, v, Time.smoothDeltaTime * 10);
	}
	
	/// <summary>
	/// Dragging over a LillaG collider feeds the cloth to it without waiting for release.
	/// VanishClothing clears clicked, so the later release does nothing.
	/// </summary>
	private void AttemptVanishClothing(){
		RaycastHit[] hits = Physics.RaycastAll(Camera.main.ScreenPointToRay(Input.mousePosition), 1000f);
		foreach(RaycastHit h in hits){
			if(h.collider.gameObject.name.Contains("LillaGCollider")){
				GameObject lillaGmouth = h.collider.transform.parent.gameObject;
				lillaGmouth.GetComponent<DressSimpleAnimation>().PlayAnimation();
				VanishClothing();
			}
		}
	}

	private void DressPlayer(Character chara){
		Camera.main.gameObject.GetComponent<DressMain>().gsp.Play(SFX.GetSFX("UnlocalizedSounds/Effects/Clothes_on_1"), 1, 1);
		clicked = false;
		SetAllRendersTo(false);
		// Renderers are hidden before the return tween, so the cloth appears to move onto the
		// character while its copy travels back unseen.
		chara.PutOnClothes(myGameObject.GetComponent<Clothes>());
		GoBackToOriginalPosition();
	}
	
	private void DressHerrN(){
		GameObject.Find("HerrN").transform.FindChild("Clothing").gameObject.GetComponent<DressHerrN>().PutCloth(myGameObject.name);
		Camera.main.gameObject.GetComponent<DressMain>().gsp.Play(SFX.GetSFX("UnlocalizedSounds/Effects/Clothes_on_1"), 1, 1);
		InstantVanishClothing();
	}
	
	private void InstantVanishClothing(){
		clicked = false;
		SetAllRendersTo(false);
		GoBackToOriginalPosition();
	}
	
	private void VanishClothing(){
		clicked = false;
		// The 0.2 s delay lets the eating animation start before the cloth disappears.
		StartCoroutine(WaitFor(0.2f));
	}
	
	private IEnumerator WaitFor(float s){
		yield return new WaitForSeconds(s);
		SetAllRendersTo(false);
		GoBackToOriginalPosition();
	}
	
	private void OnReleaseMissedPlayer(){
		GoBackToOriginalPosition();
	}
	
	private void SetAllRendererColorsTo(Color c){
	}
	
	private void Update () {
		// While an accessory is being dragged, clothing ignores the mouse entirely.
		if(!dam.IsItemClicked()){
			if(Input.GetMouseButton(0)){
				InitialMouseInteraction();
				OnClickHold();
			}
			else{
				OnClickRelease();
			}
		}
	}
}
