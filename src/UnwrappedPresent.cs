using UnityEngine;

/// <summary>
/// This script is at the prefab which name is UnWrappedPresent
/// </summary>
public class UnwrappedPresent : MonoBehaviour 
{
	/// <summary>
	/// Nothing in this class reads or sets this value.
	/// </summary>
	public int index;  // index of the texture in spritemannager
	
	void Start () 
	{	
	}
	
	void Update () 
	{	
	}
}
