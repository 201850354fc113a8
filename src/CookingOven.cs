/*
 * Runs the baking phases for every scene object carrying CookingCookie. Awake puts all of them in
 * cookiesInOven and also in cookies, the pool still able to grow, and sets the timers. Update
 * first grows ingredients on random cookies until ovenTimer runs out and the pool is empty. It
 * then tints backs toward the GoldenBrown colour for 10 seconds. After that it darkens them toward
 * black and adds smoke, and once the tracked cookie's back is near black it triggers the button's
 * take-out and stops. SaveCookies, called by the button, removes the smoke and writes each cookie
 * through CookingParser.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CookingOven : MonoBehaviour {
	
	public List<CookingCookie> cookies;
	public List<CookingCookie> cookiesInOven;
	private GameObject myGameObject;
	/// <summary>
	/// Minimum length of the growing phase; Awake replaces the 12 with 5 or cookie count plus 10.
	/// </summary>
	private float ovenTimer = 12;	
	private float ovenTimerLegacy = 12;	
	private bool ovenOn = true;
	private CookingRecepie cRecepie;
	private Color goldenBrown;
	private Vector3 goldenB;
	/// <summary>
	/// Seconds of golden tinting before burning starts; set to 10 in Awake and counted down by
	/// IsGoldenBrown.
	/// </summary>
	private float goldenTimer;
	private float growTimer;
	private float growLegacy;
	/// <summary>
	/// Divisor of the per-frame darkening step: backs lerp toward black by smoothDeltaTime/10,
	/// frosting by half that.
	/// </summary>
	private float blackLegacy = 10;
	private float blackLegacyOverDue = 10;
	private GameObject smokeEmitter;
	private List<GameObject> smokeEmitters;
	private float timeBeforeSmoke = .1f;
	private GeneralSoundPlayer gsp;
	private AudioClip myAc;
	/// <summary>
	/// Last cookie found in Awake; its ingredient count sets the timing and its back colour decides
	/// when burning ends.
	/// </summary>
	private CookingCookie oneCookie;
	
	private void Awake() {
		myGameObject = this.gameObject;
		gsp = this.gameObject.AddComponent<GeneralSoundPlayer>();
		myAc = SFX.GetSFX("UnlocalizedSounds/Effects/Burning_stove");
		smokeEmitters = new List<GameObject>();
		cookies = new List<CookingCookie>();
		cookiesInOven = new List<CookingCookie>();
		goldenBrown = GameObject.Find("GoldenBrown").renderer.material.color;
		cRecepie = GameObject.Find("CookingRecepie").GetComponent<CookingRecepie>();
		object[] allObjects = UnityEngine.Object.FindSceneObjectsOfType(typeof(GameObject)) as object[];
		oneCookie = null;
		foreach(object o in allObjects)
		{
			GameObject go = o as GameObject;
			if (go.GetComponent<CookingCookie>() != null)
			{
				cookies.Add(go.GetComponent<CookingCookie>());
				cookiesInOven.Add(go.GetComponent<CookingCookie>());
				
				go.GetComponent<CookingCookie>().GrowIngredients();
				oneCookie = go.GetComponent<CookingCookie>();
			}
		}
		
		//Calculate time
		
		int cookie = oneCookie.GetIngredientCount();
		
		goldenTimer = 10f;
		goldenB = new Vector3(goldenBrown.r,goldenBrown.g,goldenBrown.b);
		// Example: a tracked cookie with ingredients and 4 cookies gives growLegacy 14, so
		// ovenTimer is 14 s and the grow interval base 3.5 s.
		if (cookie == 0)
			growLegacy = 5;
		else
			growLegacy = cookiesInOven.Count + 10;
		ovenTimer = growLegacy;
		growTimer = growLegacy / cookiesInOven.Count;
		growLegacy = growLegacy / cookiesInOven.Count;
		// Whatever was computed above, the first growth fires after 1.5 s.
		growTimer = 1.5f;
		
		//Get smoke emitter
		smokeEmitter = GameObject.Find("SmokeEmitter").gameObject;
	}

	private void Start() { 
		StartCoroutine(PlayOvenSound());
	}
	
	private IEnumerator PlayOvenSound() {
		yield return new WaitForEndOfFrame();
		
		gsp.Play(myAc, 1f, 1f);
	}
	
	/// <summary>
	/// Returns false while goldenTimer counts down, each frame nudging every back sprite toward
	/// goldenB and shrinking each cookie by deltaTime/200 of its scale; returns true once the timer
	/// is below zero.
	/// </summary>
	private bool IsGoldenBrown() {
		bool b = false;
		if (goldenTimer < 0f) {
			b = true;
		}
		else
		{
			foreach (CookingCookie c in cookiesInOven) {
				Color current = c.transform.FindChild("back").gameObject.GetComponent<exSprite>().color;
				Vector3 rgb = new Vector3(current.r,current.g,current.b);
				rgb = Vector3.Lerp(rgb, goldenB, Time.smoothDeltaTime / 4);
				current = new Color(rgb.x, rgb.y, rgb.z, 1f);
				c.transform.FindChild("back").gameObject.GetComponent<exSprite>().color = current;
				c.transform.localScale = c.transform.localScale - (c.transform.localScale * (Time.deltaTime / 200));
			}
			goldenTimer -= Time.deltaTime;
		}
		return b;
	}
	
	private void TakeOutCookiesFromOven() {
		GameObject.Find("NextStageButton").GetComponent<CookingNextStageButton>().TakeOutCookiesFromOven();
	}
	
	/// <summary>
	/// After a 0.1 s delay, checks whether the tracked cookie's back has all channels below 0.01;
	/// if so it triggers the take-out and turns the oven off, so this stops being called.
	/// </summary>
	private void MakeCoalBlack() {
		if (timeBeforeSmoke < 0f)
		{
			exSprite a = oneCookie.transform.FindChild("back").gameObject.GetComponent<exSprite>();
			if (a.color.r < .01f)
				if (a.color.g < .01f)
					if (a.color.b < .01f)
					{
						TakeOutCookiesFromOven();
						ovenOn = false;
					}
		}
		else
			timeBeforeSmoke -= Time.deltaTime;
		
		foreach (CookingCookie c in cookiesInOven) {
			Color current = c.transform.FindChild("back").gameObject.GetComponent<exSprite>().color;
			Vector3 rgb = new Vector3(current.r,current.g,current.b);
			rgb = Vector3.Lerp(rgb, Vector3.zero, Time.smoothDeltaTime / blackLegacy);
			current = new Color(rgb.x, rgb.y, rgb.z, 1f);
			c.transform.FindChild("back").gameObject.GetComponent<exSprite>().color = current;
			
			current = c.transform.FindChild("Frosting").gameObject.GetComponent<exSprite>().color;
			rgb = new Vector3(current.r,current.g,current.b);
			rgb = Vector3.Lerp(rgb, Vector3.zero, Time.smoothDeltaTime / (blackLegacy * 2));
			current = new Color(rgb.x, rgb.y, rgb.z, 1f);
			c.transform.FindChild("Frosting").gameObject.GetComponent<exSprite>().color = current;
			
			c.transform.localScale = c.transform.localScale - (c.transform.localScale * (Time.deltaTime / (250)));
			
			
			if (timeBeforeSmoke < 0f)
			{
				// A child named like the emitter marks a cookie that already smokes, so each
				// cookie gets one emitter.
				if (c.transform.FindChild(smokeEmitter.gameObject.name) == null)
				{
					GameObject e = Instantiate(smokeEmitter) as GameObject;
					e.name = smokeEmitter.gameObject.name;
					e.transform.position = c.transform.position;
					e.transform.parent = c.transform;
					smokeEmitters.Add(e);
				}
			}
		}
	}
	
	/// <summary>
	/// Each time growTimer runs out the interval shrinks by a seventh, e.g. 3.5 becomes 3.0 then
	/// about 2.57 s, and a random pooled cookie grows an ingredient; a cookie returning false is
	/// dropped from the pool.
	/// </summary>
	private void MakeIngridientGrow() {
		if (growTimer < 0f)
		{
			growLegacy -= growLegacy / 7;
			growTimer = growLegacy;
			int index = UnityEngine.Random.Range(0, cookies.Count);
			if (cookies.Count != 0 && !cookies[index].FindIngredientAndGrowIt())
				cookies.RemoveAt(index);
		}
		else
		{
			foreach (CookingCookie c in cookiesInOven)
				c.transform.localScale = c.transform.localScale + (c.transform.localScale * (Time.deltaTime / (200)));
			growTimer -= Time.deltaTime;
		}
	}
	
	/// <summary>
	/// Restarts any stopped AudioSource on this object or its children that holds the burning clip,
	/// keeping the oven sound looping.
	/// </summary>
	private void LoopOvenSound() {
		foreach (AudioSource a in myGameObject.GetComponentsInChildren<AudioSource>())
		{
			if (a.clip != null && !a.isPlaying && a.clip == myAc)
			{
				a.Play();
			}
		}
	}

	private void Update() {
		if (ovenOn)
		{
			//Run oven sound
			LoopOvenSound();
			
			//Let timer run
			if (ovenTimer < 0 && cookies.Count == 0)
			{
				if (IsGoldenBrown())
					MakeCoalBlack();
			}
			else
			{
				MakeIngridientGrow();
				ovenTimer -= Time.deltaTime;
			}
		}
		else
		{
			
		}
	}
	
	/// <summary>
	/// Smoke emitters are destroyed first; cookies are then appended to the saved string in
	/// cookiesInOven order.
	/// </summary>
	public void SaveCookies() {
		foreach (GameObject smk in smokeEmitters)
		{
			Destroy(smk);
		}
		
		//Save all cookies in a string
		
		foreach (CookingCookie c in cookiesInOven)
			CookingParser.SaveCookieToMasterString(c.gameObject, cRecepie.recepie);
	}
}
