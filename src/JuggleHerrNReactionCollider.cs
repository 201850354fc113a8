/*
 * Calls GetReady on the root's JuggleHerrN when an object whose name contains "Porsaline" enters
 * this trigger.
 */
using UnityEngine;

public class JuggleHerrNReactionCollider : MonoBehaviour 
{
	Transform myTransform;
	void Start()
	{
		myTransform	=	transform;
	}
	
	void Update()
	{
		
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.name.Contains("Porsaline"))
		{
			myTransform.root.gameObject.GetComponent<JuggleHerrN>().GetReady();
		}
	}
}
