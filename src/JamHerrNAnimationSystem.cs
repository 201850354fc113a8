/*
 * Finds the leg and body sprite children by name at Start and offers calls that play their Unity
 * animations or their exSpriteAnimation clips. The play calls rely on Start having already
 * assigned both nodes.
 */
using UnityEngine;

public class JamHerrNAnimationSystem : MonoBehaviour
{
	GameObject legAnimationNode;
	GameObject armAnimationNode;
	
	private void Start () {
		SetupScriptReferences ();
	}
	
	private void SetupScriptReferences () {
		exSprite[] ss = gameObject.GetComponentsInChildren<exSprite> ();
		
		// Each search keeps the first sprite whose name contains the text and stops there.
		foreach (exSprite s in ss) {
			if (s.gameObject.name.Contains ("HerrNLegs")) {
				legAnimationNode = s.gameObject;
				break;
			}
		}
		
		foreach (exSprite s in ss) {
			if (s.gameObject.name.Contains ("HerrNBody")) {
				armAnimationNode = s.gameObject;
				break;
			}
		}
	}
	
	public void PlayLegAnimation () {
		legAnimationNode.animation.Play ();
	}
	
	public void PlayArmAnimation (string ani) {
		armAnimationNode.animation.Play (ani);
	}
	public void PlayArmAnimation () {
		armAnimationNode.animation.Play ();
	}
	
	public void PLayLegStomp () {
		legAnimationNode.GetComponent<exSpriteAnimation> ().Play ("HerrNLegsSprite");
	}
	
	/// <summary>
	/// Starts the clap sprite clip and the body's default Unity animation together.
	/// </summary>
	public void PlayArmClap () {
		armAnimationNode.GetComponent<exSpriteAnimation> ().Play ("HerrNBodyClapSprite");
		PlayArmAnimation ();
	}
	
	
	private void Update () {
	}
}
