/*
 * Plays LillaG's eating animation and swallow sound on demand.
 */
using UnityEngine;

public class DressSimpleAnimation : MonoBehaviour {
	
	
	private GeneralSoundPlayer gsp;
	
	private void Awake()
	{
        
        // Renames the root so the "LillaG" lookups and name checks in DressCloth and
        // DressCubeCollider match it.
        transform.root.gameObject.name = "LillaG";
		gsp = gameObject.AddComponent<GeneralSoundPlayer>();
	}

	void Update () {
		
	}
	
	public void PlayAnimation()
	{
		// Rewinding first restarts the animation from its beginning even if it is already playing.
		animation.Rewind();
		animation.Play("LillaGEating");
		gsp.Play(Guttural.GetGuttural("UnlocalizedSounds/LillaG/LGsvalj",false), 1,1);
	}
	private void RunAnimation()
	{
		
	}
	
	
}
