/*
 * A jam scene component whose Start and Update, as written, do nothing.
 */
using UnityEngine;

public class JamMain : MonoBehaviour {

	private void Start ()
	{    
	}

	private void Update ()
	{    
	}
}
