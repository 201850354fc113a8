/*
 * Spawns ragdoll character prefabs from Resources by name, places them at a child spawn point and
 * links each one to a scene enter position whose name contains the prefab name. A coroutine then
 * silences the spawner's audio and waits half a second. It then starts each character's entry move
 * with its own duration, plays voice lines and effects, and records the object in liveObjects.
 * SpawnCharacterDeppendingOnLevel picks the set of characters from the level read from VisitMain
 * on the main camera, and Update spawns single characters from key presses.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class VisitRiggidBodySpawner : MonoBehaviour {
	
	private GameObject myGameObject;
	private Transform myTransform;
	private Transform spawnPoint;
	
	private GeneralSoundPlayer gsp;
	
	public List<GameObject>  liveObjects;
	
	/// <summary>
	/// Holds the concatenated names of characters whose narrated line has already played. A
	/// Contains check against it keeps each line to once per spawner instance.
	/// </summary>
	private string visitorMemory;
	
	public int nextLevel;
	
	// Use this for initialization
	void Start () {
		SetupScriptReferences();
	}
	
	void SetupScriptReferences(){
		visitorMemory = string.Empty;
		liveObjects = new List<GameObject>();
		myGameObject = gameObject;
		myTransform = transform;
		gsp = myGameObject.AddComponent<GeneralSoundPlayer>();
		
		// Looked up once. SpawnCharacter needs a child named SpawnPoint, or the position copy
		// throws.
		spawnPoint = myTransform.FindChild("SpawnPoint");
		
	}
	
	public void SpawnCharacter(string prefabStr){
	
		// Instantiate names the copy after the prefab with "(Clone)" added, which is why later
		// checks use Contains and then rename the object.
		GameObject liveGameObject = Instantiate(Resources.Load("RaggDolls/"+prefabStr)) as GameObject;
			
			liveGameObject.transform.position = spawnPoint.transform.position;
		
			Transform enterPositions = GameObject.Find("EnterPositions").transform;
			
			// Takes the first child of the EnterPositions object whose name contains prefabStr.
			// With no match, enterTransform stays unset for the entry move.
			for (int i = 0 ; i < enterPositions.GetChildCount() ; i ++)
			{
				if(enterPositions.GetChild(i).gameObject.name.Contains(prefabStr))
				{
					liveGameObject.GetComponent<VisitRigidBoddyCharacter>().enterTransform = enterPositions.GetChild(i);
					break;
				}
			}
		
		// The entry runs as a coroutine, so SpawnCharacter returns at once. Two calls in a row run
		// their coroutines side by side.
		StartCoroutine(EnterHouseTween(liveGameObject));
	}
	
	private IEnumerator EnterHouseTween(GameObject liveGameObject){
		
		// Stops and clears every AudioSource under the spawner before the new arrival's sounds
		// start.
		AudioSource[] asrcs = myGameObject.GetComponentsInChildren<AudioSource>();
		
		foreach(AudioSource asrc in asrcs)
		{
			asrc.Stop();
			asrc.clip = null;
		}
		
		yield return new WaitForSeconds(0.5f);
		
		// Branches test the clone name in order. The float passed to EnterVillaVilleKulla is the
		// entry duration in seconds. A name that matches none of them is still added to
		// liveObjects but never moves.
		if(liveGameObject.name.Contains("GalnaTjuren"))
		{
			liveGameObject.GetComponent<VisitRigidBoddyCharacter>().EnterVillaVilleKulla(0.85f);
			liveGameObject.name = "GalnaTjuren";
		
			// On the first visit only, the narrated clip plays through VisitMain and its
			// SpeakForThisLong coroutine runs on this spawner.
			if(!visitorMemory.Contains(liveGameObject.name))
			{
				visitorMemory+= liveGameObject.name;
				AudioClip ac = Localizer.GetSound("011_01");
				Camera.main.gameObject.GetComponent<VisitMain>().PlayInGsp(ac);
				StartCoroutine(Camera.main.gameObject.GetComponent<VisitMain>().SpeakForThisLong(ac));
			}
			
			gsp.Play(Guttural.GetGuttural("UnlocalizedSounds/GalnaTjuren", false), 1, 1);
			
		}
		else if(liveGameObject.name.Contains("Polis1"))
		{
			liveGameObject.GetComponent<VisitRigidBoddyCharacter>().EnterVillaVilleKulla(1.1f);
			liveGameObject.name = "Polis1";
			
			if(!visitorMemory.Contains(liveGameObject.name))
			{
				visitorMemory+= liveGameObject.name;
				AudioClip ac = Localizer.GetSound("011_02");
				Camera.main.gameObject.GetComponent<VisitMain>().PlayInGsp(ac);
				StartCoroutine(Camera.main.gameObject.GetComponent<VisitMain>().SpeakForThisLong(ac));
			}
			
			
		}
		else if(liveGameObject.name.Contains("Polis2"))
		{
			liveGameObject.GetComponent<VisitRigidBoddyCharacter>().EnterVillaVilleKulla(1.4f);
			liveGameObject.name = "Polis2";
		}
		else if(liveGameObject.name.Contains("Prus"))
		{
			liveGameObject.GetComponent<VisitRigidBoddyCharacter>().EnterVillaVilleKulla(1.7f);
			liveGameObject.name = "Prus";
			
			// Integer Random.Range excludes the upper bound, so r is 0 to 3 and each of the four
			// clips has an even chance.
			int r = Random.Range(0, 4);
			if(r == 0)
			{
				gsp.Play(Guttural.GetGuttural("UnlocalizedSounds/Prussiluskan/Chockad_1", false), 1, 1);
			}
			else if(r == 1)
			{
				gsp.Play(Guttural.GetGuttural("UnlocalizedSounds/Prussiluskan/Chockad_2", false), 1, 1);
			}
			else if(r == 2)
			{
				gsp.Play(Guttural.GetGuttural("UnlocalizedSounds/Prussiluskan/Chockad_3", false), 1, 1);
			}
			else
			{
				gsp.Play(Guttural.GetGuttural("UnlocalizedSounds/Prussiluskan/Chockad_4", false), 1, 1);
			}
			
			
		}
		else if(liveGameObject.name.Contains("Tjuv1"))
		{
			liveGameObject.GetComponent<VisitRigidBoddyCharacter>().EnterVillaVilleKulla(1.7f);
			liveGameObject.name = "Tjuv1";
		}
		else if(liveGameObject.name.Contains("Tjuv2"))
		{
			liveGameObject.GetComponent<VisitRigidBoddyCharacter>().EnterVillaVilleKulla(1.3f);
			liveGameObject.name = "Tjuv2";
			
			if(!visitorMemory.Contains(liveGameObject.name))
			{
				visitorMemory+= liveGameObject.name;
				
				AudioClip ac = Localizer.GetSound("011_04");
				Camera.main.gameObject.GetComponent<VisitMain>().PlayInGsp(ac);
				StartCoroutine(Camera.main.gameObject.GetComponent<VisitMain>().SpeakForThisLong(ac));
			}
			
		}
		else if(liveGameObject.name.Contains("Adolf"))
		{
			gsp.Play(Guttural.GetGuttural("UnlocalizedSounds/StarkeAdolf/SAouff7", false), 1, 1);
			
			liveGameObject.GetComponent<VisitRigidBoddyCharacter>().EnterVillaVilleKulla(1.1f);
			liveGameObject.name = "Adolf";
			
			if(!visitorMemory.Contains(liveGameObject.name))
			{
				visitorMemory+= liveGameObject.name;
				
				AudioClip ac = Localizer.GetSound("011_03");
				Camera.main.gameObject.GetComponent<VisitMain>().PlayInGsp(ac);
				StartCoroutine(Camera.main.gameObject.GetComponent<VisitMain>().SpeakForThisLong(ac));
			}
			
		}
		
		
		
		// This runs after the half-second wait, so liveObjects does not yet list a character
		// spawned in the last 0.5 s.
		AddGameObjectToLiveObject(liveGameObject);
	}
	
	public void AddGameObjectToLiveObject(GameObject g){
		liveObjects.Add(g);
	}
	
	public void RemoveObject(GameObject g){
		liveObjects.Remove(g);
	}
	
	/// <summary>
	/// Example: level 2 spawns Polis1, Polis2 and Prus and sets nextLevel to 3. Any level above 2
	/// or below 0 spawns Adolf.
	/// </summary>
	public void SpawnCharacterDeppendingOnLevel()
	{
		Resources.UnloadUnusedAssets();
		int level = Camera.main.gameObject.GetComponent<VisitMain>().GetCurrentLevel();
		
		if(level == 0)
		{
			SpawnCharacter("Tjuv1");
			SpawnCharacter("Tjuv2");
		}
		else if(level == 1)
			SpawnCharacter("GalnaTjuren");
		else if(level == 2)
		{
			SpawnCharacter("Polis1");
			SpawnCharacter("Polis2");
			
			SpawnCharacter("Prus");
		}
		else
		{
			SpawnCharacter("Adolf");
		}
		 
		nextLevel = level+1;
		
		Resources.UnloadUnusedAssets();
	}
	
	// Update is called once per frame
	void Update () {
		// Each key spawns one character directly, outside the level choice, and leaves nextLevel
		// unchanged.
		if(Input.GetKeyDown(KeyCode.G))
			SpawnCharacter("GalnaTjuren");
		if(Input.GetKeyDown(KeyCode.P))
			SpawnCharacter("Polis1");
		if(Input.GetKeyDown(KeyCode.O))
			SpawnCharacter("Polis2");
		if(Input.GetKeyDown(KeyCode.I))
			SpawnCharacter("Prus");
		if(Input.GetKeyDown(KeyCode.T))
			SpawnCharacter("Tjuv1");
		if(Input.GetKeyDown(KeyCode.Y))
			SpawnCharacter("Tjuv2");
		if(Input.GetKeyDown(KeyCode.A))
			SpawnCharacter("Adolf");
	}
}
