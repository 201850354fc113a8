using UnityEngine;

public class JamInstrumentManager : MonoBehaviour 
{
	Transform myTransform;
	
	private void Awake () 
	{
		myTransform = transform;
		
		JamSoundSystem soundSystem = Camera.main.gameObject.GetComponent<JamSoundSystem> ();
		
		// Only direct children are registered, and only those carrying a JamInstrument.
		for (var i=0; i<myTransform.GetChildCount(); i++) {
			JamInstrument i2 = myTransform.GetChild (i).gameObject.GetComponent<JamInstrument> ();
			if (i2 != null) {
				soundSystem.AddInstrument (i2);
			}
		}
	}
	
	private void Update () 
	{
	}
}
