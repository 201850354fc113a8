/*
 * Drives a character that hops toward the lowest juggle object, flinches at incoming ones and
 * pushes those that hit it. Animation works by enabling the renderer of each "HerrNBody" child
 * whose name contains the requested string and hiding the rest. Update counts checkupTimer down
 * and, once it passes zero, JumpHere picks a target and starts a chain of iTween moves whose
 * onComplete callbacks step through JumpPart0 to JumpPart5 and end in NormalStatic. Clearing
 * react, as scare, ready and push do, halts that chain at its guarded steps, and reactionTimer
 * restores react 1.5 seconds later. currentAnimation records the phase, which interrupting methods
 * check first.
 */
using UnityEngine;
using System.Collections.Generic;
public class JuggleHerrN : MonoBehaviour 
{
	GameObject		myGameObject;
	Transform		myTransform;
	JuggleMain		jm;
	
	Vector3			jumpHere;
	float		jumpWidth;
	List<GameObject> herrNAnimations;
	float		originalZ;
	
	GeneralSoundPlayer gsp;
	
	/// <summary>
	/// Seconds before the first hop; afterwards set from JumpHere's return value.
	/// </summary>
	float	checkupTimer = 4.0f;
	
	float	jumpTime	=	0.75f;
	float	jumpHeight	=	150.0f;
	bool	react		=	true;
	string	currentAnimation	=	"Idle";
	/// <summary>
	/// Held at 1.5 while react is true, so every pause lasts 1.5 seconds from the moment react is
	/// cleared.
	/// </summary>
	float reactionTimer	=	1.5f;
	
	void Awake()
	{
		gsp	=	this.gameObject.AddComponent<GeneralSoundPlayer>();
	}
	
	void Start () 
	{
		
		myGameObject	=	this.gameObject;
		myTransform		=	this.transform;
		originalZ		=	myTransform.position.z;
		herrNAnimations	=	new List<GameObject>();
		
		
		jumpHere		=	myTransform.position;
		jm				=	Camera.main.gameObject.GetComponent<JuggleMain>();
		
		for(int	i		=	0;	i < myTransform.FindChild("HerrNBody").GetChildCount();i++)
		{
			herrNAnimations.Add(myTransform.FindChild("HerrNBody").GetChild(i).gameObject);
		}
		PlayAnimationCalled("Idle");
		
	}
	
	void Update () 
	{
		if(react)
		{	
			if(checkupTimer < 0)
			{
				// The returned value is the wait before the next hop.
				checkupTimer = JumpHere(GetPorsalineNearestFloor(), jumpTime);
			}
			else
			{
				checkupTimer -= Time.deltaTime;
			}
			reactionTimer = 1.5f;
		}
		else if(reactionTimer > 0)
		{
			reactionTimer -= Time.deltaTime;
		}
		else
		{
			react = true;
		}
		
		if(Input.GetKeyDown(KeyCode.Q))
		{
		}
		if(Input.GetKeyDown(KeyCode.W))
		{
		}
		if(Input.GetKeyDown(KeyCode.E))
		{
		}
		if(Input.GetKeyDown(KeyCode.R))
		{
		}
	}
	
	
	
	float	JumpHere(Vector3 here, float time)
	{
		jumpHere	=	here;
		jumpHere.z	=	originalZ;
		// Positive width means the target lies to the left, since the landing x is current x minus
		// width.
		jumpWidth			=	myTransform.position.x -  here.x;
		if(jumpWidth	<	0)
		{
			jumpTime		=	jumpWidth * -1;
		}
		else
		{
			// jumpTime takes the unclamped distance; CalculateJumpTime turns it into |width| /
			// 400.
			jumpTime		=	jumpWidth;
		}
		
		// Clamps the hop to at most 300 units and, below, to at least 140 units either way.
		if( 300 < jumpWidth)
		{
			jumpWidth		=	300;
		}
		else if(-300 > jumpWidth)
		{
			jumpWidth		=	-300;
		}
		
		if(jumpWidth	<	140	&&	jumpWidth > -140)
		{
			if(jumpWidth	<	0)
			{
				jumpWidth		=	-140;
			}
			else
			{
				jumpWidth		=	140;
			}
		}
		jumpHere.x			=	myTransform.position.x - jumpWidth;
		CalculateJumpTime(jumpWidth);
		// Example: a distance of 200 gives jumpTime 0.5 and a high hop of 150; 100 gives 0.25, a
		// 75-unit hop and a width raised to 140; 40 gives 0.1, so no hop and a 1-second wait.
		if(jumpTime > 0.35f)
		{
			jumpHeight			=	150;
			jumpHere.y			=	myTransform.position.y;
			JumpPart0(0.15f);
		}
		else if(jumpTime > 0.15f)
		{
			jumpHeight			=	75;
			jumpHere.y			=	myTransform.position.y;
			JumpPart0(0.10f);
		}
		else
		{
			jumpTime = 1.0f;
			jumpHere = myTransform.position;
		}
		
		if(jumpHere.x < myTransform.position.x)
		{
			Quaternion	qlook	=	Quaternion.Euler(new Vector3(0,180, 0));
			myTransform.rotation	=	qlook;
		}
		else
		{
			Quaternion qlook	=	Quaternion.Euler(new Vector3(0,0, 0));
			myTransform.rotation	=	qlook;
		}
		// Adds a random pause of 1.35 to 3.35 seconds after the hop.
		return jumpTime + Random.Range(1.35f, 3.35f);
	}
	
	void	JumpPart0(float time)
	{
		currentAnimation	=	"SCrouch";
		PlayAnimationCalled("Crouch");		
		// Moving to its own position acts as a crouch timer of `time` seconds before JumpPart1.
		iTween.MoveTo(myGameObject,iTween.Hash("x", myTransform.position.x, "y", myTransform.position.y, "time", time, "easetype", iTween.EaseType.linear, "onComplete", "JumpPart1"));
	}
	
	void	JumpPart1()
	{
		if(!react)
		{
			return;
		}
		currentAnimation	=	"Jump";
		PlayAnimationCalled("Jump");		
		iTween.MoveTo(myGameObject,iTween.Hash("x", myTransform.position.x, "y", myTransform.position.y, "time", 0.15f, "easetype", iTween.EaseType.linear, "onComplete", "JumpPart2"));
	}
	
	void	JumpPart2()
	{
		if(!react)
		{
			return;
		}
		currentAnimation	=	"Crouch";
		PlayAnimationCalled("Crouch");
		// Rises by jumpHeight while covering a quarter of the width over 15% of jumpTime.
		iTween.MoveTo(myGameObject,iTween.Hash("x", myTransform.position.x - jumpWidth * 0.25f, "y", jumpHere.y + jumpHeight * 0.55f, "time", jumpTime * 0.001f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo(myGameObject,iTween.Hash("x", myTransform.position.x  - jumpWidth * 0.25f, "y", jumpHere.y + jumpHeight, "time", jumpTime * 0.15f, "easetype", iTween.EaseType.linear, "onComplete", "JumpPart3"));
	}
	
	/// <summary>
	/// JumpPart3 and JumpPart4 do not check react, so once airborne the landing always completes.
	/// </summary>
	void	JumpPart3()
	{
		currentAnimation	=	"Crouch";
		PlayAnimationCalled("Crouch");	
		iTween.MoveTo(myGameObject,iTween.Hash("x", myTransform.position.x  - jumpWidth * 0.25f, "y", jumpHere.y + jumpHeight * 0.75f, "time", jumpTime * 0.1f, "easetype", iTween.EaseType.linear, "onComplete", "JumpPart4"));
	}
	
	void	JumpPart4()
	{
		currentAnimation	=	"Land2";
		PlayAnimationCalled("Land");
		// Lands exactly on the computed target in 0.2 seconds.
		iTween.MoveTo(myGameObject,iTween.Hash("x", jumpHere.x, "y", jumpHere.y, "time", 0.2f, "easetype", iTween.EaseType.linear, "onComplete", "JumpPart5"));
	}
	
	void	JumpPart5()
	{
		if(!react)
		{
			return;
		}
		currentAnimation	=	"LCrouch";
		PlayAnimationCalled("Crouch");		
		iTween.MoveTo(myGameObject,iTween.Hash("x", myTransform.position.x, "y", jumpHere.y, "time", 0.1f, "easetype", iTween.EaseType.linear, "onComplete", "NormalStatic"));
	}
	
	void	NormalStatic()
	{
		react = true;
		currentAnimation	=	"Idle";
		PlayAnimationCalled("Idle");
	}
	
	void	PlayAnimationCalled(string str)
	{		
		// Matching uses Contains, so one name can show several children; a null child stops the
		// loop and leaves later children unchanged.
		foreach(GameObject go in herrNAnimations)
		{
			if(go==null)
			{
				return;	
			}
			if(go.name.Contains(str))
			{
				go.renderer.enabled	=	true;
			}
			else
			{
				go.renderer.enabled	=	false;	
			}
		}
	}
	public void	PlayScared()
	{
		// Only resting or crouching phases can be interrupted by a scare.
		if(currentAnimation.Contains("LCrouch")	|| currentAnimation.Contains("Idle") || currentAnimation.Contains("SCrouch"))
		{
			react = false;
			currentAnimation	=	"Scared1";
			PlayAnimationCalled("Scared1");
			iTween.MoveTo(myGameObject,iTween.Hash("x", myTransform.position.x, "y", jumpHere.y, "time", 0.1f, "easetype", iTween.EaseType.linear, "onComplete", "PlayScared2"));
		
		}
	}
	
	void	PlayScared2()
	{
		// A short timer so a hop follows soon after NormalStatic restores react.
		checkupTimer = 0.4f;
		PlayAnimationCalled("Scared2");
		currentAnimation	=	"Scared2";
		iTween.MoveTo(myGameObject,iTween.Hash("x", myTransform.position.x, "y", jumpHere.y, "time", 0.4f, "easetype", iTween.EaseType.linear, "onComplete", "NormalStatic"));
	}
	
	public	string	GetCurrentAnimation()
	{
		string	animationName	=	string.Empty;
		// Returns the name of the last visible child, or an empty string when none is shown.
		foreach(GameObject go in herrNAnimations)
		{
			if(go.renderer.enabled)
			{
				animationName	=	go.name;
			}
		}
		return animationName;
	}
	
	public	void	GetReady()
	{
		if(currentAnimation.Contains("LCrouch")	|| currentAnimation.Contains("Land") || currentAnimation.Contains("Idle") || currentAnimation.Contains("Scared1") || currentAnimation.Contains("Scared2") || currentAnimation.Contains("SCrouch"))
		{
			// Shows the first push pose and pauses hopping until a push or the reaction timer
			// resumes it.
			react = false;
			PlayAnimationCalled("Push1");
		}
	}
	
	public void	PlayPushAnimation()
	{
		react = false;
		Push1();
		gsp.Play(SFX.GetSFX("UnlocalizedSounds/Effects/VAS_swish"), 1.0f, 1.0f);
	}
	
	
	void Push1()
	{
		PlayAnimationCalled("Push2");
		iTween.MoveTo(myGameObject,iTween.Hash("x", myTransform.position.x, "y", jumpHere.y, "time", 0.2f, "easetype", iTween.EaseType.linear, "onComplete", "NormalStatic"));
	}
	
	float CalculateJumpTime(float width)
	{
		jumpTime	=	jumpTime * 0.01f;
		jumpTime	=	jumpTime * 0.25f;
		return jumpTime;
	}
	
	Vector3	GetPorsalineNearestFloor()
	{	
		// Starts above any expected height so the first non-null object always wins; returns the
		// zero vector when none are present.
		float	lowestYPos	=	7777.7f;
		Vector3	lowestPos	=	Vector3.zero;
		for(int i = 0; i < jm.juggleObjectHistory.Count; i++)
		{			
			GameObject	porsaline	=	jm.juggleObjectHistory[i] as GameObject;	
			if(porsaline != null)
			{
				if(porsaline.transform.position.y < lowestYPos)
				{
					lowestYPos	=	porsaline.transform.position.y;
					lowestPos	=	porsaline.transform.position;
				}
			}
		}
		return lowestPos;
	}
	
	void OnCollisionEnter(Collision other)
	{
		if(other.gameObject.GetComponent<JuggleObject>()!=null)
		{
					
			// Only in resting or landing phases does a hit turn the character toward the object
			// and knock it upward.
			if(currentAnimation.Contains("LCrouch")	|| currentAnimation.Contains("Land") || currentAnimation.Contains("Idle") || currentAnimation.Contains("Scared1") || currentAnimation.Contains("Scared2") || currentAnimation.Contains("SCrouch") )
			{
				if(other.transform.position.x	<	myTransform.position.x)
				{
					Quaternion	qlook	=	Quaternion.Euler(new Vector3(0,180, 0));
					myTransform.rotation	=	qlook;
				}
				else
				{
					Quaternion qlook	=	Quaternion.Euler(new Vector3(0,0, 0));
					myTransform.rotation	=	qlook;
				}
				PlayPushAnimation();
				other.gameObject.rigidbody.AddForce(new Vector3(0, 250000, 0));
			}
		}
	}
}
