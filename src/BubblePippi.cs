/*
 * Switches Pippi's head sprite between two atlas frames; the head is found once by its scene
 * object name in Awake.
 */
using UnityEngine;

public class BubblePippi : MonoBehaviour {
	
	private exSprite pippiHeadSprite;

	public void Awake()
	{
		pippiHeadSprite = GameObject.Find("pippiHead").GetComponent<exSprite>();
	}
	
	public void SetPippiStateNormal()
	{
		pippiHeadSprite.SetSprite(pippiHeadSprite.atlas, pippiHeadSprite.atlas.GetIndexByName("PippiHead1"), false);
	}
	
	public void SetPippiStateBlow()
	{
		pippiHeadSprite.SetSprite(pippiHeadSprite.atlas, pippiHeadSprite.atlas.GetIndexByName("PippiHead2"), false);
	}
}
