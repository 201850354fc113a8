/*
 * Drives one ragdoll character. On Awake it hides non-sprite renderers, disables colliders and
 * makes bodies kinematic so the ragdoll can be moved as a whole, and it attaches
 * VisitBodyCollisionLogic to parts named Body. EnterVillaVilleKulla tweens it to enterTransform
 * and turns physics on when the tween finishes. BodyLogicAction shows the Animation sprite for
 * 0.85 s, which Update hides again, and plays a hit sound chosen by the object's name. If an
 * Animation2 sprite exists, it is swapped for a separate weight prefab once the entry time passes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ex2D;
using ex2D.Detail;

public class VisitRigidBoddyCharacter : MonoBehaviour {
	
	private GameObject myGameObject;
	/// <summary>
	/// Set by the spawner before EnterVillaVilleKulla runs. Both the tween and LoseWeight read its
	/// position.
	/// </summary>
	public Transform enterTransform;
	
	private GameObject animationObject;
	/// <summary>
	/// Holds the Animation2 sprite. It is non-null only on characters that carry one, and then it
	/// triggers LoseWeight.
	/// </summary>
	private GameObject adolfWeight;

	/// <summary>
	/// Seconds left before the Animation sprite is hidden again. Each hit resets it to 0.85.
	/// </summary>
	private float animationTimer = 0.85f;
	private AudioSource asrc;
	public AudioClip myClip;
	
	// Use this for initialization
	void Awake () {
		SetupScriptReferences();
	}
	
	/// <summary>
	/// Returns the first exSprite child whose GameObject name equals str exactly, so Animation does
	/// not match Animation2. Returns null when none is found.
	/// </summary>
	private GameObject FindAnimationObject(string str){
		
		GameObject g = null;
		exSprite[] sprites = myGameObject.GetComponentsInChildren<exSprite>();
		foreach(exSprite s in sprites)
		{
			if(s.gameObject.name.Equals(str))
			{
				g = s.gameObject;
				break;
			}
		}
		return g;
	}
	void SetupScriptReferences(){
		myGameObject = gameObject;
		
		// Done in Awake so that gravity and collisions do not act while the spawner places and
		// tweens the ragdoll.
		TurnRendersOnRigidBodys(false);
		TurnColidersAndRigidbodys(false);
		AddBodyCollisionLogicTo("Body");
		
		animationObject = FindAnimationObject("Animation");
		adolfWeight = FindAnimationObject("Animation2");
		
		asrc = myGameObject.AddComponent<AudioSource>();
	}
	
	void GetCorrectAudioClip()
	{
	
	}
	
	void AddBodyCollisionLogicTo(string str){
		Rigidbody[] bodies = myGameObject.GetComponentsInChildren<Rigidbody>();
		foreach(Rigidbody a in bodies)
		{
			// Substring match, so every rigidbody part whose name contains Body gets its own
			// collision component pointing back at this character.
			if(a.gameObject.name.Contains(str))
				a.gameObject.AddComponent<VisitBodyCollisionLogic>().vrbc = this;
			
		}
	}
	
	void TurnRendersOnRigidBodys(bool boolean){
		Renderer[] rends = myGameObject.GetComponentsInChildren<Renderer>();
		foreach(Renderer r in rends)
		{
			// Sprite renderers are skipped so the exSprite art stays visible while the physics
			// parts underneath are hidden.
			if(r.gameObject.GetComponent<exSprite>() == null)
				r.enabled = boolean;
		}
	}
	
	void TurnColidersAndRigidbodys(bool boolean){
		Collider[] colls = myGameObject.GetComponentsInChildren<Collider>();
		foreach(Collider c in colls)
		{
			c.enabled = boolean;
			// Only objects with both a collider and a Rigidbody get their physics switched.
			// Kinematic is the inverse of the flag, so true means dynamic with gravity.
			if(c.gameObject.GetComponent<Rigidbody>()!=null)
			{
				c.gameObject.GetComponent<Rigidbody>().useGravity = boolean;
				c.gameObject.GetComponent<Rigidbody>().isKinematic = !boolean;
			}
		}
	}
	
	public void EnterVillaVilleKulla(float t){
	
		// iTween sends the onComplete message by name when the t-second easeOutExpo move ends, so
		// ActivateAllRigidbodysAndColliders must keep that exact name. Example: Prus passes 1.7,
		// so its physics starts 1.7 s after the spawner's half-second wait.
		iTween.MoveTo(myGameObject, iTween.Hash("x", enterTransform.position.x, "y", enterTransform.position.y, "z", enterTransform.position.z, "time", t, "easetype", iTween.EaseType.easeOutExpo, "onComplete", "ActivateAllRigidbodysAndColliders"));
		if(adolfWeight != null)
			StartCoroutine(LoseWeight(t));
	}
	
	private IEnumerator LoseWeight(float t){
		// Waits the same t as the tween, so the swap happens as the character arrives.
		yield return new WaitForSeconds(t);
		
		GameObject realAdolfWeight = Instantiate(Resources.Load("RaggDolls/AdolfWeight")) as GameObject;
		Vector3 adolfWeightSpawn = enterTransform.position;
		// The weight spawns at the enter position's x with fixed y and z. It is registered with
		// the spawner, found by the scene name RiggidBodySpawner, so it is tracked with the other
		// live objects.
		adolfWeightSpawn.y = 200;
		adolfWeightSpawn.z = -590;
		realAdolfWeight.transform.position = adolfWeightSpawn;
		GameObject.Find("RiggidBodySpawner").GetComponent<VisitRiggidBodySpawner>().AddGameObjectToLiveObject(realAdolfWeight);
		Destroy(adolfWeight);
	}
	
	void ActivateAllRigidbodysAndColliders(){
		TurnColidersAndRigidbodys(true);
	}
	
	public void BodyLogicAction(){
	
		// Looked up again because Update clears the reference once the timer runs out. A hit while
		// the sprite is showing just resets the timer to 0.85 s.
		animationObject = FindAnimationObject("Animation");
		
		if(animationObject != null)
		{
			animationObject.renderer.enabled = true;
			animationTimer = 0.85f;
		}
		
		PlaySFX();
		
	}
		
	private void PlaySFX(){
		
		if(myClip == null)
			GetCorrectAudioClip();

		// A sound that is already playing is left alone, so rapid hits do not restart or stack
		// clips.
		if(asrc.isPlaying == false)
		{		
			// The name tests run in this order against the name the spawner assigned. A name
			// matching none of them falls back to the same four clips as Prus.
			if(myGameObject.name.Contains("Prus"))
			{
				int r = Random.Range(0, 4);
				if(r == 0)
				{
					myClip = Guttural.GetGuttural("UnlocalizedSounds/Prussiluskan/Chockad_1", false);
				}
				else if(r == 1)
				{
					myClip = Guttural.GetGuttural("UnlocalizedSounds/Prussiluskan/Chockad_2", false);
				}
				else if(r == 2)
				{
					myClip = Guttural.GetGuttural("UnlocalizedSounds/Prussiluskan/Chockad_3", false);
				}
				else
				{
					myClip = Guttural.GetGuttural("UnlocalizedSounds/Prussiluskan/Chockad_4", false);
				}
			}
			else if(myGameObject.name.Contains("Tjuv"))
			{
				int r = Random.Range(0, 7);
				if(r == 0)
				{
					myClip = Guttural.GetGuttural("UnlocalizedSounds/Tjuv/Tjuv1", false);
				}
				else if(r == 1)
				{
					myClip = Guttural.GetGuttural("UnlocalizedSounds/Tjuv/Tjuv2", false);
				}
				else if(r == 2)
				{
					myClip = Guttural.GetGuttural("UnlocalizedSounds/Tjuv/Tjuv3", false);
				}
				else if(r == 3)
				{
					myClip = Guttural.GetGuttural("UnlocalizedSounds/Tjuv/Tjuv4", false);
				}
				else if(r == 4)
				{
					myClip = Guttural.GetGuttural("UnlocalizedSounds/Tjuv/Tjuv5", false);
				}
				else if(r == 5)
				{
					myClip = Guttural.GetGuttural("UnlocalizedSounds/Tjuv/Tjuv6", false);
				}
				else
				{
					myClip = Guttural.GetGuttural("UnlocalizedSounds/Tjuv/Tjuv7", false);
				}
			}
			else if(myGameObject.name.Contains("Polis"))
			{
				int r = Random.Range(0, 6);
				if(r == 0)
				{
					myClip = Guttural.GetGuttural("UnlocalizedSounds/Polis/Polisouff1", false);
				}
				else if(r == 1)
				{
					myClip = Guttural.GetGuttural("UnlocalizedSounds/Polis/Polisouff2", false);
				}
				else if(r == 2)
				{
					myClip = Guttural.GetGuttural("UnlocalizedSounds/Polis/Polisouff3", false);
				}
				else if(r == 3)
				{
					myClip = Guttural.GetGuttural("UnlocalizedSounds/Polis/Polisouff4", false);
				}
				else if(r == 4)
				{
					myClip = Guttural.GetGuttural("UnlocalizedSounds/Polis/Polisouff5", false);
				}
				else
				{
					myClip = Guttural.GetGuttural("UnlocalizedSounds/Polis/Polisouff6", false);
				}
			}
			else if(myGameObject.name.Contains("Tjur"))
			{
				
				int r = Random.Range(0, 4);
				myClip = Guttural.GetGuttural("UnlocalizedSounds/GalnaTjuren", false);
				
			}
			else if(myGameObject.name.Contains("Adolf"))
			{
				int r = Random.Range(0, 6);
				if(r == 0)
				{
					myClip = Guttural.GetGuttural("UnlocalizedSounds/StarkeAdolf/SAouff1", false);
				}
				else if(r == 1)
				{	
					myClip = Guttural.GetGuttural("UnlocalizedSounds/StarkeAdolf/SAouff2", false);
				}
				else if(r == 2)
				{
					myClip = Guttural.GetGuttural("UnlocalizedSounds/StarkeAdolf/SAouff3", false);
				}
				else if(r == 3)
				{
					myClip = Guttural.GetGuttural("UnlocalizedSounds/StarkeAdolf/SAouff4", false);
				}
				else if(r == 4)
				{
					myClip = Guttural.GetGuttural("UnlocalizedSounds/StarkeAdolf/SAouff5", false);
				}
				else
				{
					myClip = Guttural.GetGuttural("UnlocalizedSounds/StarkeAdolf/SAouff6", false);
				}
			}
			else
			{
				int r = Random.Range(0, 4);
				if(r == 0)
				{
					myClip = Guttural.GetGuttural("UnlocalizedSounds/Prussiluskan/Chockad_1", false);
				}
				else if(r == 1)
				{
					myClip = Guttural.GetGuttural("UnlocalizedSounds/Prussiluskan/Chockad_2", false);
				}
				else if(r == 2)
				{
					myClip = Guttural.GetGuttural("UnlocalizedSounds/Prussiluskan/Chockad_3", false);
				}
				else
				{
					myClip = Guttural.GetGuttural("UnlocalizedSounds/Prussiluskan/Chockad_4", false);
				}
			}
			
			if(myClip != null)
			{
				asrc.clip = myClip;
				// Float Random.Range includes both ends, so each play uses a pitch from 0.88 to
				// 0.94 and a volume from 0.4 to 0.6.
				asrc.pitch = Random.Range(0.88f , 0.94f);
				asrc.volume = Random.Range(0.4f , 0.6f);
				
				asrc.Play();
			}
		}
	
	}
	
	// Update is called once per frame
	void Update () {
		
		if(animationObject != null)
		{
			// Counts down by frame time. At 60 fps, 0.85 s lasts about 51 frames; then the sprite
			// is hidden and the reference dropped, so later frames do nothing.
			if(animationTimer < 0)
			{
				animationObject.renderer.enabled = false;
				animationObject = null;
			}
			else
			{
				animationTimer -= Time.deltaTime;
			}
		}
			
	}
	

	
}
