/*
 * Shows or hides the linked gameTrigger, hiding it at Start whenever a hide-and-seek manager
 * exists.
 */
using UnityEngine;

public class HideSeek_ShowGameTrigger : MonoBehaviour  
{

	public	GameObject gameTrigger;
	// Use this for initialization
	void Start () 
	{
		if(HideSeek_GameManager.instance	!=	null)
		{
			ShowGameTrigger(false);
		}
	}
	
	public void ShowGameTrigger(bool show)
	{
		gameTrigger.SetActiveRecursively(show);		
	}
}
