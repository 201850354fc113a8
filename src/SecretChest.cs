/*
 * Turns a chest into a game entry. While Settings reports it locked, a click rattles it and may
 * play a one-time Pippi comment. Once unlocked, a GameTrigger and a Transition to the Krumelur
 * scene are added at runtime, and the click opens that game through them. The first child is
 * hidden in Start.
 */
using UnityEngine;
using System.Collections;

public class SecretChest : MonoBehaviour
{
	private bool chestLockedCommentPlayed = false;
	private bool gameTriggerAdded = false;
	private GameTrigger gameTrigger;

	void Start ()
	{
		InputManager.Instance.ThrowMouseEvent += new InputManager.MouseEventHandler(MouseInputHandler);	

		if (!Settings.IsChestLocked()) {
			AddGameTrigger();
		}

		transform.GetChild(0).renderer.enabled = false; // Hide rays
	}

	public void MouseInputHandler(GameObject triggeringObject, MouseEventType eventType, ButtonType buttonType, RaycastHit hit)
	{
		if(triggeringObject == gameObject && eventType == MouseEventType.IsClicked) {
			if (Settings.IsChestLocked()) {
				StartCoroutine(RattleChestRoutine());
			} else {
				StartCoroutine(OpenChestRoutine());
			}
		}
	}

	public IEnumerator OpenChestRoutine()
	{
		audio.clip = (AudioClip)Resources.Load("UnlocalizedSounds/ChestOpen");
		audio.Play();

		// A trigger added during this click has not yet run Start. Waiting one frame lets it
		// subscribe and read its state before the click is forwarded. A trigger added earlier
		// receives the click from InputManager itself.
		if (!gameTriggerAdded) {
			AddGameTrigger();
			yield return null;
			gameTrigger.MouseInputHandler(gameObject, MouseEventType.IsClicked, ButtonType.leftMouse, new RaycastHit());
		}
		yield return null;
	}

	public IEnumerator RattleChestRoutine()
	{
		animation.Stop();
		animation.Play();

		audio.clip = (AudioClip)Resources.Load("UnlocalizedSounds/ChestBang");
		audio.Play();
		
		if (!chestLockedCommentPlayed && HideSeek_GameManager.instance == null) {
			PippiCharacter pippi = GameObject.Find("Pippi").GetComponent<PippiCharacter>();
			AudioClip comment = Localizer.GetSound("023_00");
			if (!pippi.IsBusy()) {
				// Set only when the comment actually starts, so a busy Pippi gets another chance
				// on the next rattle.
				chestLockedCommentPlayed = true;
				yield return new WaitForSeconds(0.5f);
				pippi.Comment(comment);
			}
		}
		yield return null;
	}

	private void OnDestroy()
	{
		InputManager.Instance.ThrowMouseEvent -= MouseInputHandler;
	}

	private void AddGameTrigger()
	{
		if (!gameTriggerAdded) {
			gameTriggerAdded = true;
			// Both components are added in the same frame, before GameTrigger.Start runs. The
			// trigger therefore finds the Transition and builds its key from gotoScene as
			// "VV_Krumelur_state".
			gameTrigger = gameObject.AddComponent<GameTrigger>();
			Transition transition = gameObject.AddComponent<Transition>();
			transition.gotoScene = "Krumelur";
		}
	}
}
