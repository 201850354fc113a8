/*
 * At Awake, registers each direct child that carries a JamInstrument with the sound system on the
 * main camera. Deeper descendants, and children without the component, are skipped.
 */
using UnityEngine;

public class JamInstrumentManager : MonoBehaviour 
{
	Transform myTransform;
	
	private void Awake () 
	{
		myTransform = transform;
		
		JamSoundSystem soundSystem = Camera.main.gameObject.GetComponent<JamSoundSystem> ();
		
		for (var i=0; i<myTransform.GetChildCount(); i++) {
			JamInstrument instrument = myTransform.GetChild (i).gameObject.GetComponent<JamInstrument> ();
			if (instrument != null) {
				soundSystem.AddInstrument (instrument);
			}
		}
	}
	
	private void Update () 
	{
	}
}
