using UnityEngine;

/// <summary>
/// Runs one coin hunt: the coins are its children and fly to collectPoint when clicked. It outlives scene
/// loads, so a hunt started from the game menu goes on in the room, and it ends when the last coin is in.
/// </summary>
public class CoinGameManager : MonoBehaviour {

	public static CoinGameManager instance = null;
	public Transform collectPoint;

	private int coinsToCollect;
	private int coinsCollected = 0;

	private void Awake() {
		if(instance == null) {
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else {
			Destroy(gameObject);
		}
	}

	private void Start() {
		coinsToCollect = GetComponentsInChildren<Coin>().Length;
	}

	public void OnCoinCollected() {
		coinsCollected++;
		print("Coins collected: " + coinsCollected + " of " + coinsToCollect);
		// The last coin's flight to the collect point takes 0.5 s.
		if(coinsCollected >= coinsToCollect)
			Destroy(gameObject, 0.5f);
	}

	private void OnDestroy() {
		if(instance == this)
			instance = null;
	}
}
