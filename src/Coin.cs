/*
 * Makes a clickable coin that sparkles at random intervals. When clicked, it reports itself to
 * CoinGameManager, shrinks while flying to the collect point, and is destroyed. Clicks arrive
 * through the shared InputManager event, which the coin joins in Start and leaves in OnDestroy.
 */
using UnityEngine;
using System.Collections;

public class Coin : MonoBehaviour {

    private bool collected = false;
    private exSpriteAnimation sparkleAnim;

	// Use this for initialization
	void Start () {
		sparkleAnim = GetComponentInChildren<exSpriteAnimation>();

		InputManager.Instance.ThrowMouseEvent += MouseInputHandler;

		if(Application.loadedLevelName == "Room2_stairs") {
			// In this scene the coin is given a later render queue, so it draws after geometry in
			// lower queues.
			gameObject.renderer.material.renderQueue = 30000;
		} 

		StartCoroutine(CoinSparkleRoutine());
	}
	
	public void MouseInputHandler(GameObject triggeringObject, MouseEventType eventType, ButtonType buttonType, RaycastHit hit) {
		if(triggeringObject == gameObject && eventType == MouseEventType.IsClicked && collected == false) {
			// Set before the routine starts, so further clicks during the half-second flight are
			// ignored.
			collected = true;
			
			
			StartCoroutine(CoinPickUpRoutine());
		}
	}

	IEnumerator CoinPickUpRoutine() {
		
		CoinGameManager.instance.OnCoinCollected();
		// Raised above the idle value so the flying coin draws over coins still at rest.
		gameObject.renderer.material.renderQueue = 30500;

		iTween.ScaleTo(gameObject, iTween.Hash("x", 0.5f, "y", 0.5f, "z", 1f, "time", 0.5f, "easetype", iTween.EaseType.easeOutCubic));
		iTween.MoveTo(gameObject, 
		              iTween.Hash("x", CoinGameManager.instance.collectPoint.position.x, "y", CoinGameManager.instance.collectPoint.position.y, "time", 0.5f, "easetype", iTween.EaseType.easeOutCubic));
		
		yield return new WaitForSeconds(0.5f);
		
		Destroy(this.gameObject);
	}

	IEnumerator CoinSparkleRoutine() {
		sparkleAnim.PlayDefault();
 
		while(true) {
			// Each pause between sparkles is between 2.5 and 6 seconds.
			float waitTime = Random.Range(2.5f, 6f);
			
			yield return new WaitForSeconds(waitTime);
			
			sparkleAnim.renderer.enabled = true;
			sparkleAnim.PlayDefault();
			
			// The sparkle stays visible until its "Sparkle" clip stops, then it is hidden until
			// the next pause ends.
			while(sparkleAnim.IsPlaying("Sparkle")) {
				yield return null;
			}

			sparkleAnim.renderer.enabled = false;
		}

	}

	void OnDestroy() {
		InputManager.Instance.ThrowMouseEvent -= MouseInputHandler;
	}
}
