/*
 * Holds up to two dropped Word objects in the slots word0 and word1. Whenever both slots are
 * filled, it sends their clips to CursingSoundManager. Start records the placeholder positions,
 * destroying the placeholder objects, and collects the hit planes. hit then picks a slot from the
 * plane under the mouse and either fills it, sending any earlier word home, or swaps the two
 * words. PrussButton reads IsReadyToCurse and GetTotalCurseRanking.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// This script is at the prefab named SpeechBubble which is added to the main camera
/// </summary>
public class SpeechBubble : MonoBehaviour 
{
	private GameObject word0;
	private GameObject word1;
	private List<Vector3> wordPlaceholderPositionsList = new List<Vector3>();
	private List<GameObject> hitPlanesList = new List<GameObject>();

	private CursingSoundManager cursingSoundManagerScript = null; // is stored on another gameobject
	                                              					 

	void Start () 
	{	
		GameObject cursingSoundManager = GameObject.Find("CursingSoundManager");
		cursingSoundManagerScript = cursingSoundManager.GetComponent<CursingSoundManager>();
				
		//used to store positions to put words on,
		//and get hitplanes
		
		GameObject wordPlaceholders = transform.Find("WordPlaceholders").gameObject;
		// Only world positions are kept. The first two children become the positions for slots 0
		// and 1, so at least two placeholders must exist.
		for(int i=0; i<wordPlaceholders.transform.GetChildCount();i++)
		{
			GameObject go = wordPlaceholders.transform.GetChild(i).gameObject;
			wordPlaceholderPositionsList.Add(go.transform.position);
			Destroy(go);
		}
		
		GameObject hitPlanes = transform.Find("HitPlanes").gameObject;
		// Child order matters: hitPlanesList[1] maps to slot 0 and hitPlanesList[0] to slot 1.
		for(int i=0; i<hitPlanes.transform.GetChildCount();i++)
		{
			hitPlanesList.Add(hitPlanes.transform.GetChild(i).gameObject);
			Debug.Log ("name: "+hitPlanes.transform.GetChild(i).gameObject.name);
		}
	}
	
	//from Word, detect bubble - more precise
	public void hit(GameObject _word)
	{
		RaycastHit[] hits;
		hits = Physics.RaycastAll(Camera.main.ScreenPointToRay(Input.mousePosition), 1000f);
		
		for(int i=0; i<hits.Length; i++) 
		{
			if(hits[i].collider.gameObject == hitPlanesList[1]) 
			{
				Debug.Log ("Hit 1st word");
				// If the word already sits in the other slot and this slot is filled, the two
				// words swap. Otherwise the word leaves any slot it held and takes this one.
				if(_word==word1 && word0!=null)
				{
					switchWords(_word, 0);
				}
				else
				{
					removeWord(_word);
					addWord(_word, 0);
				}
			}
			
			else if(hits[i].collider.gameObject == hitPlanesList[0]) 
			{
				Debug.Log ("Hit 2nd word");
				if(_word==word0 && word1!=null)
				{
					switchWords(_word, 1);
				}
				else
				{
					removeWord(_word);
					addWord(_word, 1);
				}
			}
		}
		
		Debug.Log ("======================================================");
	}
	
	private void addWord(GameObject _word, int _pos)
	{
		if(_pos==0)
		{
			if(word0!=null)
			{
				// A word already in the slot is tweened back to its start position before it is
				// replaced.
				word0.GetComponent<Word>().resetPosition();
			}
			word0 = _word;
			word0.transform.position = wordPlaceholderPositionsList[0];
		}
		if(_pos==1)
		{
			if(word1!=null)
			{
				word1.GetComponent<Word>().resetPosition();
			}
			word1 = _word;
			word1.transform.position = wordPlaceholderPositionsList[1];
		}
		
		// Sound plays only when both slots are filled, so placing the first word is silent.
		PlaySounds();
	}
	
	private void switchWords(GameObject _word, int _pos)
	{
		if(_pos==0)
		{
			// Both branches trade word0 and word1 the same way; _pos only picks which branch runs.
			GameObject exWord0 = word0;
			word0 = word1;
			word1 = exWord0;
		}
		
		if(_pos==1)
		{
			GameObject exWord1 = word1;
			word1 = word0;
			word0 = exWord1;
		}
		
		word0.transform.position = wordPlaceholderPositionsList[0];
		word1.transform.position = wordPlaceholderPositionsList[1];
		
		PlaySounds();
	}
	
	public void PlaySounds()
	{
		if(word0!=null&&word1!=null)
		{
			// word1 is passed as the first clip, so the word in slot 1 is heard first.
			cursingSoundManagerScript.PlaySounds(word1.GetComponent<Word>().GetAudioClip(), word0.GetComponent<Word>().GetAudioClip());
		}
	}
	
	public void removeWord(GameObject _word) 
	{
		if(_word==word0)
		{ 
			word0 = null;
		}
		if(_word==word1)
		{ 
			word1 = null;
		}
	}
	
	public bool IsReadyToCurse()
	{
		bool myReturn = false;
		if(word0!=null && word1!=null) 
		{
			myReturn = true;
		}
		return myReturn;
	}
	
	public int GetTotalCurseRanking()
	{
		// Empty slots add nothing; with both slots filled, the result is the sum of the two
		// rankings.
		int curseRanking = 0;
	
		if(word0!=null) 
		{
			curseRanking += word0.GetComponent<Word>().GetCurseRanking();
		}
		if(word1!=null)
		{
			curseRanking += word1.GetComponent<Word>().GetCurseRanking();
		}
		
		return curseRanking;
	}		
	
}
