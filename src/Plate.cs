using UnityEngine;
using System.Collections;

public class Plate : MonoBehaviour {
	
	public static Plate instance = null;

	public AudioClip[] placementSounds;
	AudioClip _spraySound;
	AudioClip _sprayLoopSound;
		
	public GameObject currentPancake;
	public GameObject arrow;
	
	GameObject currentToppingPrefab;
	
	bool allowSpraying;
	bool spray;
	
	Vector3 lastClickPos;
	
	Transform toppingParent;
	
	GameObject _topping;

	/// <summary>
	/// Static so every placed topping, across pancakes, gets a new depth until Reset sets it back
	/// to 0.
	/// </summary>
	static float zLayer;
	
	int creamAmount;

	void Start () {
		toppingParent = GameObject.Find("Toppings").transform;
		
		InputManager.Instance.ThrowMouseEvent += new InputManager.MouseEventHandler(MouseInputHandler);
		instance = this;
		Hide(true);
		
		GameEventManager.Instance.ClickedPancakeToppingEvent += new GameEventManager.ClickedPancakeToppingEventHandler(OnClickedPancakeToppingEvent);
		
		_spraySound = SFX.GetSFX("UnlocalizedSounds/Effects/Gradde_kort");
		_sprayLoopSound = SFX.GetSFX("UnlocalizedSounds/Effects/Gradde_loop");
	}
	
	void Update () {
		// Go through the latest placed topping and move it with the pointer
		if (_topping != null) {
			Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 1500));
			// Topping depth sits 100 units in front of the pancake plus the current layer offset.
			pos = new Vector3(pos.x, pos.y, -100 + zLayer);
			
			_topping.transform.position = pos;
		}
		
		// Mouse is clicked and topping is sprayable
		if (spray && OnPlate()) {
			Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 1500));
			
			pos = new Vector3(pos.x, pos.y, -100 + zLayer);
			
			// The depth changes with each placed topping, so only x and y count as a move.
			Vector3 dir = new Vector3(pos.x - lastClickPos.x, pos.y - lastClickPos.y, 0f);
			
			// Only places a new topping when the pointer moved since the last frame, so holding
			// still doesn't pile copies and creamAmount counts moves.
			if (dir.magnitude > 0) {
				PlaceTopping(pos);
				creamAmount++;
			}
			
			lastClickPos = pos;
		}
	}
	
	void AddToppingToMousePointer() {
		// Vi ska placera toppingen där musen är
		Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 1500));
		pos = new Vector3(pos.x, pos.y, -100 + zLayer); // The pancake is at z = 0
		
		if (currentToppingPrefab != null) {
			_topping = (GameObject) Instantiate(currentToppingPrefab, pos, Quaternion.identity);
		}
	}
	
	void OnClickedPancakeToppingEvent() {
		AddToppingToMousePointer();
	}

	public void MouseInputHandler(GameObject triggeringObject, MouseEventType eventType, ButtonType buttonType, RaycastHit hit) {
		
		// Starts spraying only for sprayable toppings; SprayRoutine keeps the loop sound playing
		// until release.
		if (triggeringObject == gameObject && eventType == MouseEventType.IsClicked && currentToppingPrefab != null && allowSpraying) {
			Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 1500));
			pos = new Vector3(pos.x, pos.y, -100 + zLayer);
			
			PlaceTopping(pos);
			spray = true;
			StartCoroutine(SprayRoutine());		// This plays the spray loop sound when the mouse is triggered
			
			audio.Play();
			
			lastClickPos = pos;
		}
		
		// Releasing over something other than the plate discards the topping held by the pointer.
		if (triggeringObject != gameObject && eventType == MouseEventType.IsNotClicked && _topping != null) {
			// Flytta bort toppingen, användaren har tänkt sig lämna från pannan utan att sätta dit toppingen
			Destroy(_topping);
		}
		
		// Releasing over the plate places a topping, reusing the one under the pointer if there is
		// one.
		if (triggeringObject == gameObject && eventType == MouseEventType.IsNotClicked && currentToppingPrefab != null) {
			// Man tar snabbt från knappen och placerar på serveringen. Kan vara positivt att placera något också
			Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 1500));
			pos = new Vector3(pos.x, pos.y, -100 + zLayer);
			
			PlaceTopping(pos);
			
			if (allowSpraying) {
				AudioSource.PlayClipAtPoint(_spraySound, Vector3.zero);
			} else {
				audio.Play();
			}
			
			lastClickPos = pos;
		}
		
		// Stop spraying placement when the mouse is released
		if (eventType == MouseEventType.IsNotClicked) {
			// Any release ends spraying, which also stops SprayRoutine and its sound.
			spray = false;
		}
	}

	/// <summary>
	/// Sätter dropplisten
	/// </summary>
	/// <param name='toppingPrefab'>
	/// Vilket prefab som ska spawnas när spelaren klickar på serveringen
	/// </param>
	/// <param name='sprayable'>
	/// Toppingen i prefeben måste kunna placeras i ett vecka, erh... alltså den kan släppas med ett vattenfall för det finns inget raycast.
	/// </param>
	public void SetCurrentTopping(GameObject toppingPrefab, bool sprayable) {
		currentToppingPrefab = toppingPrefab;
		allowSpraying = sprayable;
		
		if(allowSpraying) {		
			audio.clip = _sprayLoopSound;
		} else {	// Går inte att spraya, tex ett vetefall med icke transparent bild för alla russinen kommer överlappa massa sen
			// Ta mörkaste ljudet
			audio.clip = placementSounds[0];
		}
	}
	
	public void Reset() {
		
		currentToppingPrefab = null;
		spray = allowSpraying = false;
		creamAmount = 0;
		zLayer = 0;
		if (currentPancake != null) {
			Destroy(currentPancake);
			currentPancake = null;
		}
		
		ClearToppings();
	}
	
	public void ClearToppings() {
		// Destroy is deferred to the end of the frame, so childCount doesn't shrink during the
		// loop.
		for (int i = 0; i < toppingParent.childCount; i++) {
			Destroy(toppingParent.GetChild(i).gameObject);
		}
	}
	
	bool OnPlate () {
		Ray cameraRay = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		
		// Check where the mouseclick is		
        if (Physics.Raycast(cameraRay, out hit)) {
			 
			if (hit.transform.gameObject == gameObject) {
				return true;
			} 
		}
		return false;
	}
	
	IEnumerator SprayRoutine() {
		while(spray) {
			if (!audio.isPlaying) {
				audio.Play();	
			}
			yield return null;
		}
		audio.Stop();
	}
	
	private void PlaceTopping(Vector3 pos) {
		// A topping following the pointer is dropped in place instead of spawning a new one.
		if (_topping != null) {
			_topping.transform.parent = toppingParent;
			_topping = null;
		} else {
			GameObject obj = (GameObject) Instantiate(currentToppingPrefab, pos, Quaternion.identity);
			obj.transform.parent = toppingParent;
		}
		
		// Each placement steps 0.01 closer to the camera so newer toppings draw over older ones.
		zLayer -= .01f;
	}
	
	public void Hide(bool hide) {
		if (hide) {
			renderer.enabled = false;
			collider.enabled = false;
			arrow.renderer.enabled = false;
		} else {
			renderer.enabled = true;
			collider.enabled = true;
			arrow.renderer.enabled = true;
			// Shown plate replays its animation each time.
			animation.Play();
		}
	}
	
	public void ShowArrow(bool show) {
		arrow.renderer.enabled = show;
	}
	
	public int GetCreamAmount() {
		return creamAmount;
	}
	
	void OnDestroy() {
		InputManager.Instance.ThrowMouseEvent -= new InputManager.MouseEventHandler(MouseInputHandler);
		GameEventManager.Instance.ClickedPancakeToppingEvent -= new GameEventManager.ClickedPancakeToppingEventHandler(OnClickedPancakeToppingEvent);
	}
}
