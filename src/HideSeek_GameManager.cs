/*
 * Runs a hide-and-seek round across room scenes as one persistent object held in the static
 * instance. On Start it spawns the character panel as its own child, survives scene loads, and
 * writes PlayerPrefs keys "HideSeek_<room>" that map rooms picked through RandomPool to character
 * ids 0 to 4. Each room load re-places the manager in front of the camera and activates the hiding
 * spot of the character mapped to that room, storing the chosen spot per character so a revisit
 * shows the same one. OnCharacterFound removes the room's key and reveals the character on the
 * panel; the fifth find plays a closing clip, shows the attic game trigger and destroys the
 * manager, whose OnDestroy clears the saved keys.
 */
using UnityEngine;
using System.Collections;

public class HideSeek_GameManager : MonoBehaviour 
{ 
	public GameObject CharacterPanelPrefab;
	CharactersDropDownPanel characterPanel;
	/// <summary>
	/// Counts finds in memory only; CharacterFoundRoutine ends the game when it reaches 5.
	/// </summary>
	int nrofCharactersFound	=	0;
	
	public static HideSeek_GameManager instance = null;
	bool gameStarted		=	false;
	bool gamePrepared		=	false;
	/// <summary>
	/// Stays -1 while the loaded room has no mapped character; set by ActivateCharacterHidingInRoom
	/// and read as the CharacterID when a character is found.
	/// </summary>
	int currentCharacterId	=	-1;
	void Awake()
	{
		// A second manager is removed at once, so its Start never re-rolls the room mapping; its
		// OnDestroy sees instance != this and leaves the saved keys alone.
		if(instance==null)
		{			
			instance = this;		
		}
		else
		{
			print ("HideSeek game manager already exists");
			DestroyImmediate(this.gameObject);
		}
	}
	void Start()
	{
		this.gameObject.name		=	"HideSeekGameManager";
		DontDestroyOnLoad(this.gameObject);
		
		GameObject characterPanelGO	=	(GameObject)Instantiate(CharacterPanelPrefab);
		characterPanel				=	characterPanelGO.GetComponent<CharactersDropDownPanel>();
		// Parenting the panel makes it the manager's only child, which the childCount == 1 check
		// in OnLevelWasLoaded relies on, and lets it survive scene loads with the manager.
		characterPanel.transform.parent	=	transform;
		Renderer[] renders			=	GetComponentsInChildren<Renderer>();
		foreach(Renderer r in renders)
		{
			// A very high render queue makes the panel's materials draw after the scene's
			// geometry.
			r.material.renderQueue	=	30000;
		}
		AssignRoomsToCharacters();
	}
	#region	New
	public void PrepareGame()
	{
		
		HideCharactersIfPresent();
		ActivateCharacterHidingInRoom();
		
	}
	
	public void StartGame()
	{
		// Keeps x and y at 0 and z 30 units beyond the camera's z.
		transform.position	=	new Vector3(0, 0, (Camera.main.transform.position.z) + 30 );
		ShowCharacterPanel(true);
		characterPanel.HideAllCharacters();
		gameStarted			=	true;	
	}
	#endregion
	void OnLevelWasLoaded()
	{
		// GetInt returns 0 for a missing key, so an unset state counts as "not playing" and the
		// manager removes itself.
		int	gameStateInt	=	PlayerPrefs.GetInt("VV_HideSeek_state");
		
		if(gameStateInt==0)
		{
			Destroy(characterPanel);
			Destroy(this.gameObject);
			return;
		}	
		currentCharacterId	=	-1;
		if(Settings.CurrentLevelIsRoom())
		{
			transform.position	=	new Vector3(0, 0, (Camera.main.transform.position.z) + 30 );
			// Only the first room entered after creation takes this branch, before gameStarted is
			// set.
			if(!gameStarted && transform.childCount == 1)
			{
				print ("childcount " + transform.childCount);
		
				PrepareGame();
				StartGame();
			
			}
			else if(gameStarted)
			{
				ShowCharacterPanel(true);
				ActivateCharacterHidingInRoom();
			}
			
			// Parenting to the camera makes the manager and its panel follow the view in this
			// room.
			transform.parent	=	Camera.main.transform;
		}
		else
		{
			ShowCharacterPanel(false);		
		}		
		
	}
	
	public void ShowCharacterPanel(bool show)
	{
		characterPanel.ShowPanel(show);
		if(show)
		{
			characterPanel.RollDownPanel();
		}
	}
	
	
	void AssignRoomsToCharacters()
	{
		ClearOldGameData();
		// Must match the list in ClearOldGameData, or stale mappings survive a new round.
		string[] rooms	=	{
							"Room1_Hall",
							"Room3_Kitchen",
							"Room4_Dining",
							"Room6_Sleeping",
							"Room7_Attic1",
							"Room8_Attic2"
							};
							
		RandomPool randomRoomPool	=	new RandomPool(rooms.Length);
		
		// Five passes, one per character id; each stored value i is later cast to CharacterID.
		for(int i	=	0; i < 5; i++)
		{
			int nextRoomNumber	=	randomRoomPool.GetRandomNumber();
			string roomString	=	"HideSeek_"+rooms[nextRoomNumber];
			PlayerPrefs.SetInt(roomString, i);			
		}
	}
	
	#region New
	public void ActivateCharacterHidingInRoom()
	{		
		string roomName		=	"HideSeek_"+Application.loadedLevelName;
		if(PlayerPrefs.HasKey(roomName))
		{
			currentCharacterId	=	PlayerPrefs.GetInt(roomName);
			CharacterID chara	=	(CharacterID)currentCharacterId;
			
			int random;
						
			// Expects a scene object named "<CharacterID>Hiding" whose children are the candidate
			// spots.
			GameObject hidingPlaces	=	GameObject.Find(chara+"Hiding");
			string characterHidingKey	=	"HideSeek_HidingPlace_"+chara;
			if(PlayerPrefs.HasKey(characterHidingKey))
			{
				random	=	PlayerPrefs.GetInt(characterHidingKey);
			}
			else
			{
				// The integer overload excludes the maximum, so with 3 children the pick is 0, 1
				// or 2.
				random	=	UnityEngine.Random.Range(0, hidingPlaces.transform.childCount);
				PlayerPrefs.SetInt(characterHidingKey, random);
			}
			 hidingPlaces.transform.GetChild(random).gameObject.AddComponent<HideSeek_Character>();
			 hidingPlaces.transform.GetChild(random).gameObject.SetActiveRecursively(true);			
		}
	}
	
	public void ClearOldGameData()
	{
		string[] rooms	=	{
							"Room1_Hall",
							"Room3_Kitchen",
							"Room4_Dining",
							"Room6_Sleeping",
							"Room7_Attic1",
							"Room8_Attic2"
							};
		
		for(int	i	=	0; i < rooms.Length; i++)
		{
			PlayerPrefs.DeleteKey("HideSeek_"+rooms[i]);
		}	
	
		for(int j	= 0; j < 5; j++)
		{
			CharacterID chara	=	(CharacterID)j;
			PlayerPrefs.DeleteKey("HideSeek_HidingPlace_"+chara);
		}
	}
	
	#endregion
	
	#region New
	public void OnCharacterFound()
	{
		nrofCharactersFound++;
		string roomName		=	"HideSeek_"+Application.loadedLevelName;
		// With the key gone, a later visit to this room activates no character.
		PlayerPrefs.DeleteKey(roomName);
		StartCoroutine(CharacterFoundRoutine());
	}
	
	IEnumerator CharacterFoundRoutine()
	{
		CharacterID character	=	(CharacterID)currentCharacterId;
		characterPanel.ShowCharacter(character);
		yield return	new	WaitForSeconds(0.1f);
		
		characterPanel.PlayCharacterReaction(character);

		if(nrofCharactersFound	==	5)
		{
			yield return new WaitForSeconds(1.0f);
			PippiCharacter	pippi	=	GameObject.Find("Pippi").GetComponent<PippiCharacter>();
			
			// Integer division: Range(10, 40) yields 10 to 39, so rand is 1, 2 or 3; for example
			// 27 / 10 = 2 picks clip "016_04_2".
			int	rand		=	Random.Range(10, 40)/10;
			
			AudioClip	pippiOutro	=	Localizer.GetSound("016_04_"+rand.ToString());
			
			characterPanel.RollUpPanel();
			// Waits until Pippi's comment coroutine finishes before revealing the trigger.
			yield return	StartCoroutine(pippi.CommentRoutine(pippiOutro));
			ActivateGameTrigger(true);
			if(Application.loadedLevelName == "Room3_Kitchen")
			{
				LillaG_Kitchen lillaG				=	GameObject.Find("LillaG").GetComponent<LillaG_Kitchen>();
				lillaG.Show(true);
			}
			// Destroying the manager runs OnDestroy, which wipes all room and hiding-place keys.
			Destroy(this.gameObject);
			
			
		}
	}
	
	void OnDestroy()
	{
		if(instance	==	this)
		{
			ClearOldGameData();
		}
	}
	
	void HideCharactersIfPresent()
	{
		Object[] chars	=	FindSceneObjectsOfType(typeof(Character));
		for(int i		=	0; i < chars.Length; i++)
		{
			// Only active characters are touched: their first child is hidden and any collider
			// disabled.
			if(((Character)chars[i]).IsActive())
			{
				((Character)chars[i]).transform.GetChild(0).gameObject.SetActiveRecursively(false);
				if(((Character)chars[i]).collider!=null)
				{
					((Character)chars[i]).collider.enabled	=	false;
				}				
			}
		}
	}
	
	
	public void	ActivateGameTrigger(bool	 activate)
	{
		// The trigger object exists only in this room; in any other room the call does nothing.
		if(Application.loadedLevelName == "Room7_Attic1")
		{
			HideSeek_ShowGameTrigger showGameTriggerScript	=	GameObject.Find("GameTriggerHideSeek").GetComponent<HideSeek_ShowGameTrigger>();
			showGameTriggerScript.ShowGameTrigger(activate);
		}		
	}
	#endregion
}
