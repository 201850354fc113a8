/*
 * Game-launch icon that reads a per-game state from PlayerPrefs (1 Found, 2 Unlocked, anything
 * else NotFound), keyed by scene name or by a fixed key for the coins and hide-and-seek games. It
 * shows or hides its sprite and silhouette to match. Mouse events come from InputManager's
 * ThrowMouseEvent, subscribed in Start and removed in OnDestroy. Clicking an icon that is not
 * NotFound, while no transition is running, plays feedback, may spawn a game prefab, and triggers
 * the scene transition.
 */
using UnityEngine;

public class GameIcon : MonoBehaviour {
	
	public GameObject silhouette;
	public bool alwaysVisible;
	public bool isCoinBag;
	public bool isDailyActivity;
	
	/// <summary>
	/// This is compared against System.DateTime.Today.DayOfWeek, which uses the device's local
	/// date.
	/// </summary>
	public System.DayOfWeek activeOnDay;
	
	private string game;
	private GameTriggerState state;
	private Transition transition;

	private exSprite sprite;
	
	// sound
	private static AudioClip clickSound;
	
	// Use this for initialization
	void Awake () {
		transition = GetComponent<Transition>();
		// Automatic transition on click is turned off so that the transition only runs through the
		// explicit Transit call in MouseInputHandler.
		transition.TransitOnClick(false);
		
		sprite = GetComponent<exSprite>();
		
		clickSound = SFX.GetSFX("UnlocalizedSounds/Effects/Knapp_2");
	}
	 
	void Start() {
		
		InputManager.Instance.ThrowMouseEvent += MouseInputHandler;
		transition.TransitOnClick(false);
		
		// Tjek om spillet er aktivt i dag eller ej...
		if(isDailyActivity && GameIsActiveToday()) {
			// On its weekday a daily activity counts as Found whatever is stored, so it can be
			// clicked.
			state = GameTriggerState.Found;
		}
		else {
			state = GetState();
		}
			
		if(isCoinBag) {
			SetAppearanceSpecial();
		}
		else {
			SetAppearance();
		}
		
		if(collider == null) {
			// A BoxCollider is added if none exists, so the object can be hit by the raycast-based
			// mouse events.
			gameObject.AddComponent<BoxCollider>();
		}
		
	}
	
	
	public void MouseInputHandler(GameObject triggeringObject, MouseEventType eventType, ButtonType buttonType, RaycastHit hit) {
		
		if (triggeringObject == gameObject && 
			eventType == MouseEventType.IsClicked && 
			state != GameTriggerState.NotFound &&
			!Settings.transitionInProgress) 
		{
			iTween.PunchScale(gameObject, iTween.Hash("amount", new Vector3(-0.25f, -0.25f, 0),"time", 0.75f));
			
			// Game Trigger er fundet... spillet kan først tælles med når det efterfølgende klikkes på
			if(isDailyActivity && GetState() == GameTriggerState.NotFound) {				
				Settings.OnNewGameFound();
			}
			
			// The grandparent's name identifies the two in-scene minigames, which are spawned
			// rather than reached only by scene transition.
			if(transform.parent.parent.name == "_GameIcon_Coins") {
				
				StartCoinCollectingGame();
			}
			else if(transform.parent.parent.name == "_GameIcon_HideSeek") {
				StartHideAndSeekGame();
			}
			
			transition.Transit(true);
			
			AudioSource.PlayClipAtPoint(clickSound, Vector3.zero);
			
			
		}
	}
	
	GameTriggerState GetState() {
	
		// The default key is built from the transition's target scene. The coin and hide-and-seek
		// icons replace it with fixed keys.
		string key = "VV_" + transition.gotoScene + "_state";
		
		if(transform.parent.parent.name == "_GameIcon_Coins") {
			key = "VV_Coins_state";
			print("Coins game trigger: " + PlayerPrefs.GetInt(key));
		}
		else if(transform.parent.parent.name == "_GameIcon_HideSeek") {
			key = "VV_HideSeek_state";
		}
		
		int state = PlayerPrefs.GetInt(key);
		
		if(alwaysVisible) {
			// alwaysVisible overrides whatever value is stored.
			return GameTriggerState.Unlocked;
		}
		
		switch(state) {
		case 1:
			return GameTriggerState.Found;		
		case 2:
			return GameTriggerState.Unlocked;		
		default:
			return GameTriggerState.NotFound;		
		}
	}
	
	void SetState(GameTriggerState newState) {
		
		string key = "VV_" + transition.gotoScene + "_state";
		// Only the Found and Unlocked states are written, and only under the scene-based key.
		// NotFound leaves the stored value unchanged.
		if(newState == GameTriggerState.Found) {
			PlayerPrefs.SetInt(key, 1);
		}
		else if(newState == GameTriggerState.Unlocked) {
			PlayerPrefs.SetInt(key, 2);
		}
		
		GetState();
	}
	
	
	void OnDestroy() {
		
		InputManager.Instance.ThrowMouseEvent -= MouseInputHandler;
		
	}
	
	void SetAppearance() {
		if(state == GameTriggerState.NotFound) {
			
			// hvis det er dailyActivity...
			if(isDailyActivity && GameIsActiveToday()) {
				silhouette.renderer.enabled = false;
			}
			else if(!alwaysVisible) {
				renderer.enabled = false;
			}
			
		}
		else {
			// Found and Unlocked icons hide only the silhouette. Here it may be null, unlike in
			// SetAppearanceSpecial.
			if(silhouette != null) {
				silhouette.renderer.enabled = false;	
			}
		}
	}
	
	void SetAppearanceSpecial() {
		
		bool hidden = false;
		
		// While VV_ShowCoinsGameTrigger is 0, a NotFound coin bag hides both the icon and the
		// silhouette. Otherwise a NotFound bag shows only the silhouette, and a Found or Unlocked
		// bag shows only the icon.
		if(isCoinBag && PlayerPrefs.GetInt("VV_ShowCoinsGameTrigger") == 0) {
			hidden = true;
		}
		
		if(state == GameTriggerState.NotFound) {
			
			
			if(hidden) {
				renderer.enabled = false;
				silhouette.renderer.enabled = false;
			}
			else {
				renderer.enabled = false;
				silhouette.renderer.enabled = true;
			}
		}
		else {
			
			renderer.enabled = true;
			silhouette.renderer.enabled = false;
			
		}
	}
		
	bool GameIsActiveToday() {
		
		if(activeOnDay == System.DateTime.Today.DayOfWeek) {
			return true;
		}
		else {
			return false;	
		}
		
	}
	
	void StartCoinCollectingGame() {

		// Spawning only happens when no manager instance exists, so repeated clicks do not create
		// duplicate games.
		if(CoinGameManager.instance == null) {
			GameObject prefab = (GameObject)Resources.Load("Coins");
			Instantiate(prefab);
		}
	}
	
	
	void StartHideAndSeekGame() {

		if(HideSeek_GameManager.instance == null) {
			GameObject prefab = (GameObject)Resources.Load("HideSeek");
			Instantiate(prefab);
		}
	}
	
	
}
