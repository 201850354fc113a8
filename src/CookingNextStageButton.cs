/*
 * Runs the on-screen button that moves the cooking sequence from one stage to the next across
 * scenes. Awake pins it to the right screen edge, stores that spot and hides it below the screen;
 * MakeReadyForOven or MakeReadyForBeforeOven later shows it and tweens it back. A click acts
 * according to the loaded scene and what is in it. In the oven stage it moves the baked cookies
 * onto the silver platter, saves them through the oven and reloads Cooking. Otherwise it fades
 * out, then either loads CookingPt2 or, inside CookingPt2, swaps the baking backdrop for the oven
 * backdrop and starts the oven. Press, move and plate animations use iTween, whose OnComplete
 * callbacks are method names on this object.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CookingNextStageButton : MonoBehaviour {
	
	//Vars
	
	private GameObject myGameObject;
	private Transform myTransform;
	
	/// <summary>
	/// Latch set once a press hits the button and cleared on any frame the mouse button is up, so
	/// holding the button down triggers one action.
	/// </summary>
	private bool clicklean = false;
	
	
	//Original place
	
	private Vector3 oScale;
	/// <summary>
	/// Edge-aligned resting place captured in Awake before the button is hidden below;
	/// ReturnToOriginalPosition tweens back to it and MoveUp reuses its z.
	/// </summary>
	private Vector3 oPosition;
	
	
	//Animation for plate
	
	private CookingPlateOpenClose oc;
	
	
	//Amount of cookies
	
	public int amountOfCookies = 0;
	
	
	//Hax
	
	public bool cookieLock = false;
	
	
	//Var once by hax
	
	private bool onceTemporary = false;
	
	
	private void Awake() {
		myGameObject = this.gameObject;
		myTransform = this.transform;
		
		//Positions
		
		Vector3 v3 = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0));
		// Subtracting half the rendered width puts the button's right edge, not its centre, on the
		// screen's right edge; e.g. a 40-unit-wide button lands 20 units left of the edge. y and z
		// keep their scene values.
		v3.x -= (myGameObject.renderer.bounds.max.x - myGameObject.renderer.bounds.min.x) * 0.5f;
		v3.y = myTransform.position.y;
		v3.z = myTransform.position.z;
		myTransform.position = v3;
		
		// Captured after the repositioning above, so the stored original is the edge-aligned spot
		// rather than the scene placement.
		oScale = myTransform.localScale;
		oPosition = myTransform.position;
		
		
		//Hide all
		
		myGameObject.renderer.enabled = false;
		myGameObject.collider.enabled = false;
		// Besides being invisible and unclickable, it is moved 200 units down, so
		// ReturnToOriginalPosition visibly slides it up into place.
		myTransform.Translate(new Vector3(0,-200,0));
		if (myGameObject.GetComponentInChildren<SilverPlatter>() != null)
			myGameObject.GetComponentInChildren<SilverPlatter>().Hide(true);
	}
	
	
	private void Update() {
		if (Input.GetKeyDown(KeyCode.A))
		{
			
		}
		
		if (Input.GetMouseButton(0))  {
			RaycastHit hit = new RaycastHit();
			
				
			// Until a press lands on the button or one of its children, every held frame raycasts
			// again, so dragging onto the button while held also counts as a click.
			if (!clicklean) {
				if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 1000)) {
					if (hit.collider.transform == myTransform || hit.collider.transform.IsChildOf(myTransform)) {
						
						AudioSource.PlayClipAtPoint(SFX.GetSFX("UnlocalizedSounds/Effects/Knapp_1_Master"), Vector3.zero); 
						
						//Button in the oven stage
						if (!Application.loadedLevelName.Equals("Cooking") && GameObject.Find("BakingSceneBg") == null)
						{
							// onceTemporary is set by TakeOutCookiesFromOven, so the take-out runs
							// at most once per button instance.
							if (!onceTemporary)
							{
								Click2();
								TakeOutCookiesFromOven();
							}
						}
						//Or in second sccene XD
						else
						{
							//Original scene
							if (Camera.main.gameObject.GetComponent<CookingMain>() != null)
							{
								// A CookingMain on the camera marks the first scene; the
								// transition waits on its permission check.
								if (Camera.main.gameObject.GetComponent<CookingMain>().CanHavePermissionToInteract())
									StartCoroutine(WaitForSecondsAndThenLoadScene(2f));
							}
							
							//Second scene
							else
							{
								// In the other scene the transition needs a nonzero
								// amountOfCookies and cookieLock left false.
								if (amountOfCookies != 0 && !cookieLock)
									StartCoroutine(WaitForSecondsAndThenLoadScene(2f));
							}
						}
						// Set whenever the hit lands on the button, even when no branch above
						// acted.
						clicklean = true;
					}						
				}
			}
		} else {
			clicklean = false;
		}
	}
	
	/// <summary>
	/// Shows the button, enables its collider and slides it up from the hidden spot to oPosition.
	/// </summary>
	public void MakeReadyForOven() {
		myGameObject.renderer.enabled = true;
		myGameObject.collider.enabled = true;
		
		ReturnToOriginalPosition();
	}
	
	/// <summary>
	/// Same as MakeReadyForOven, but does nothing if myGameObject, which Awake sets, is still null.
	/// </summary>
	public void MakeReadyForBeforeOven() {
		if (myGameObject != null)
		{
			myGameObject.renderer.enabled = true;
			myGameObject.collider.enabled = true;
			
			ReturnToOriginalPosition();
		}
	}
	
	/// <summary>
	/// Also called by CookingOven once the cookies have burned black, without going through the
	/// click.
	/// </summary>
	public void TakeOutCookiesFromOven() {
		GrabAllCookiesAndSaveThem();
		
		onceTemporary = true;
	}
	
	/// <summary>
	/// Plays the press animation, fades out over s seconds and waits for the fade before deciding
	/// where to go.
	/// </summary>
	private IEnumerator WaitForSecondsAndThenLoadScene(float s) {
		Click();
		GameObject fade = GameObject.Find("CookingFade").gameObject;
		fade.renderer.enabled = true;
		fade.GetComponent<CookingFade>().FadeOut(s);
		
		yield return new WaitForSeconds(s);
		
		// Inside CookingPt2 while the baking backdrop still exists, no level loads: the backdrop
		// is hidden and destroyed, the oven backdrop shown and the oven started in the same scene,
		// with a fade back in.
		if (Application.loadedLevelName.Equals("CookingPt2") && GameObject.Find("BakingSceneBg") != null)
		{
			Renderer[] rends = GameObject.Find("BakingSceneBg").GetComponentsInChildren<Renderer>();
			foreach (Renderer rend in rends)
				rend.enabled = false;
			
			Destroy(GameObject.Find("BakingSceneBg").gameObject);
			
			fade.GetComponent<CookingFade>().FadeIn(s);
			GameObject g = GameObject.Find("OvenSceneBg").gameObject;
			rends = g.GetComponentsInChildren<Renderer>();
			foreach (Renderer rend in rends)
				rend.enabled = true;
			Camera.main.far = 1500;
			Camera.main.gameObject.GetComponent<CookingPt2Main>().StartOven();
			
			g.transform.position = new Vector3(g.transform.position.x, g.transform.position.y, 0f);
			myGameObject.renderer.enabled = false;
			myGameObject.GetComponentInChildren<SilverPlatter>().Hide(false);
			myGameObject.collider.enabled = false;
			// The button itself stays hidden and unclickable while Hide(false) is called on its
			// platter; it is moved to the right screen edge and MoveUp offsets and raises it.
			Vector3 v3 = myTransform.position;
			v3.x = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x;
			MoveUp(v3);
		}
		else if (Application.loadedLevelName.Equals("Cooking"))
			Application.LoadLevel("CookingPt2");
	}
	
	/// <summary>
	/// Order matters: SaveCookies runs while the oven component and the CookingRecepie object still
	/// exist, since it reads the recipe through the oven; both are destroyed only afterwards.
	/// Cookies fly onto the plate while the lid opens, and Cooking reloads after 1 second (t 0.5
	/// plus 0.5).
	/// </summary>
	private void GrabAllCookiesAndSaveThem() {
		CookingMain.SAYINTRO = false;
		
		//Turn red off
		GameObject oven = GameObject.Find("OvenSceneBg").gameObject;
		oven = oven.transform.FindChild("RedHeat").gameObject;
		oven.renderer.enabled = false;
		
		//Get oven
		CookingOven ov = Camera.main.gameObject.GetComponent<CookingOven>();
		
		//Save cookies
		ov.SaveCookies();
		
		//Clean dat shit
		float t = 0.5f;
		
		//Get the plate
		oc = myGameObject.GetComponentInChildren<SilverPlatter>().transform.FindChild("PlateTop").gameObject.AddComponent<CookingPlateOpenClose>();
		
		//Get every succker
		List<CookingCookie> cookies = SortAfterLowestY(ov.cookiesInOven);
		
		//At this point
		Vector3 target = myTransform.GetChild(0).FindChild("PlateBottom").position;
		// Aim at the top of PlateBottom's rendered bounds, 10 units lower on z than the plate.
		target.y  = myTransform.GetChild(0).FindChild("PlateBottom").gameObject.renderer.bounds.max.y;
		target.z = target.z - 10f;
		
		//Animate the plate
		oc.OpenClose(0, 0.85f);
		
		//Move cookies there
		foreach (CookingCookie c in cookies)
			c.MoveToHere(target, 0);
		
		//Destroy oven
		Destroy(ov);
		
		//Remove recep
		Destroy(GameObject.Find("CookingRecepie").gameObject);
		
		//Call next stage
		StartCoroutine(WaitForSecondsThenLoadLevel(t + .5f));
	}
	
	/// <summary>
	/// Squashes to 85% on every axis over 0.15 s; iTween then calls CompleteClick, which restores
	/// oScale over 0.35 s.
	/// </summary>
	private void Click() {
		iTween.ScaleTo(myGameObject,  iTween.Hash("x", oScale.x * 0.85f, "y", oScale.y * 0.85f, "z", oScale.z * 0.85f, "time", 0.15f, "easetype", iTween.EaseType.easeInOutSine, "OnComplete", "CompleteClick"));
	}
	
	/// <summary>
	/// Same squash and restore, but uneven: 85% x, 98% y, 95% z.
	/// </summary>
	private void Click2() {
		iTween.ScaleTo(myGameObject,  iTween.Hash("x", oScale.x * 0.85f, "y", oScale.y * 0.98f, "z", oScale.z * 0.95f, "time", 0.15f, "easetype", iTween.EaseType.easeInOutSine, "OnComplete", "CompleteClick"));
	}
	
	private void CompleteClick() {
		iTween.ScaleTo(myGameObject,  iTween.Hash("x", oScale.x, "y", oScale.y, "z", oScale.z, "time", 0.35f, "easetype", iTween.EaseType.easeInOutSine));
	}
	
	/// <summary>
	/// Jumps x to p minus 0.47 of the width, then tweens y to a fixed height and z back to
	/// oPosition.z; the platter collider stays off until MoveUpDone.
	/// </summary>
	private void MoveUp(Vector3 p) {
		Vector3 v = p;
		v.x -= (myGameObject.renderer.bounds.max.x - myGameObject.renderer.bounds.min.x) * 0.47f;
		v.y = myTransform.position.y;
		v.z = myTransform.position.z;
		myTransform.position = v;
		myGameObject.GetComponentInChildren<SilverPlatter>().gameObject.collider.enabled = false;
		iTween.MoveTo(myGameObject,  iTween.Hash("x", v.x, "y", -159.2982f, "z",  oPosition.z, "time", 0.35f, "easetype", iTween.EaseType.easeInOutSine, "OnComplete", "MoveUpDone"));
	}
	
	private void MoveUpDone() {
		myGameObject.GetComponentInChildren<SilverPlatter>().gameObject.collider.enabled = true;
	}
	
	private void ReturnToOriginalPosition() {
		iTween.MoveTo(myGameObject,  iTween.Hash("x", oPosition.x, "y", oPosition.y, "z",  oPosition.z, "time", 0.35f, "easetype", iTween.EaseType.easeOutSine));
	}
	
	private IEnumerator WaitForSecondsThenLoadLevel(float s) {
		yield return new WaitForSeconds(s);
		Application.LoadLevel("Cooking");
	}
	
	
	/// <summary>
	/// Selection sort by ascending world y: each pass scans for the lowest unpicked cookie, 7777.7
	/// being the start value to beat. Example: y values 3, -1, 5 come out as -1, 3, 5; ties go to
	/// the earlier list entry.
	/// </summary>
	private List<CookingCookie> SortAfterLowestY(List<CookingCookie> cookiesInOven) {
		List<CookingCookie> list = new List<CookingCookie>();
		float y = 7777.7f;
		CookingCookie c = null;
		while (list.Count != cookiesInOven.Count)
		{
			foreach (CookingCookie e in cookiesInOven)
			{
				if (e.transform.position.y < y && !list.Contains(e)) {
					y = e.transform.position.y;
					c = e;
				}
			}
			list.Add(c);
			y = 7777.7f;
		}
		
		return list;
	}
}
