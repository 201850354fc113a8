/*
 * Animates a plate lid: OpenClose lifts it 100 units above where it stands at call time, drops it
 * back and plays a closing sound. The rise takes 70.6% of destinationTime and the fall the rest,
 * chained through iTween OnComplete callbacks by method name.
 */
using UnityEngine;

public class CookingPlateOpenClose : MonoBehaviour {
	
	//Plate
	
	private Transform myTransform;
	private GameObject myGameObject;
	
	
	//Scale
	
	private Vector3 oScale;
	private Vector3 oPosition;
	
	
	//Animation
	
	private float destinationTimeLeft;
	private float animationScale = 0.706f;
	
	//Audio
	
	private GeneralSoundPlayer gsp;

	private void Awake() {
		myGameObject = gameObject;
		myTransform = transform;
		oScale = myTransform.localScale;
		oPosition = myTransform.position;
		gsp = this.gameObject.AddComponent<GeneralSoundPlayer>();
	}
	
	//Public method for animating this shit
	
	public void OpenClose(float delay, float destinationTime) {
		// Re-read here because the plate may have moved since Awake; both tweens are relative to
		// this spot.
		oPosition = this.transform.position;
		Open(delay, destinationTime);
	}

	/*****ANIMATION*****/

	//Callable animation methods
	
	//Open
	private void Open(float delay, float destinationTime) {
		// Stored for Close. Example: 0.85 s total gives about 0.60 s up and 0.25 s down.
		destinationTimeLeft = destinationTime - (destinationTime * animationScale);

		iTween.MoveTo(myGameObject,  iTween.Hash("x", oPosition.x, "y", oPosition.y + 100, "z",  oPosition.z, "delay", delay, "time", destinationTime * animationScale, "easetype", iTween.EaseType.easeInOutCubic, "OnComplete", "Close"));
	}
	//Close
	private void Close() {
		iTween.MoveTo(myGameObject,  iTween.Hash("x", oPosition.x, "y", oPosition.y, "z",  oPosition.z, "time", destinationTimeLeft, "easetype", iTween.EaseType.easeOutSine, "OnComplete", "PlayClosedSound"));
	}
	
	/*****END ANIMATION*****/
	
	
	/*****AUDIO*****/
	
	private void PlayClosedSound() {
		gsp.Play(SFX.GetSFX("UnlocalizedSounds/Effects/Bun_barrel"), 1f, 1f);
	}
	
	/*****END AUDIO*****/
	
	
	private void Update() {}
}
