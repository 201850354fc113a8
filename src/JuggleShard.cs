/*
 * Turns a shard into a physics body when a porcelain piece explodes: visible, a sphere collider of
 * radius 15, and mass 12, moving only in x and y and rotating only around z. Touching the floor
 * removes its rigidbody, collider and this script, leaving it where it landed.
 */
using UnityEngine;

public class JuggleShard : MonoBehaviour {
	
	void Awake(){
		gameObject.renderer.enabled = true;	
		gameObject.AddComponent<SphereCollider>().radius = 15;
		Rigidbody rig = gameObject.AddComponent<Rigidbody>();
		rig.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
		
		rig.mass = 12;
	}
	
	void Update(){
	
	}
	
	void OnCollisionEnter(Collision col){
		if(col.collider.name.Contains("Floor")){
			Destroy (gameObject.rigidbody);
			Destroy (gameObject.collider);
			Destroy(this);
		}
	}
}
