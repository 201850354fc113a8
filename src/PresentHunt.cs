using UnityEngine;
using System.Collections;

/// <summary>
/// There are 5 presents which are randomly hidden before a game starts and the
/// player has to find.
/// When the player finds a present the present is unwrapped and will be shown
/// for a few seconds.
/// </summary>
public class PresentHunt : MonoBehaviour 
{
	// instance of this class for directly accessing getters and setters
	public static PresentHunt instance = null;
	
	public GameObject christmasPresentPrefab;  // present prefab
	public GameObject unwrappedPresetPrefab;   // unwrapped present prefab
	
	public AudioClip foundPling;				// sound upon present finding
	public AudioClip paperRustle;               // sound upon present unwrappinging
	
	private int[] presents; 					// stores unwrapped presents textures
	private RandomPool randomRooms; 			// to randomly hide presents
	
	private int presentsFound = 0; 				// counts how many presents was found
	
	// ----------------------------------
	
	/// <summary>
	/// Keeps this object between scenes and hides the presents
	/// </summary>
	void Start()
	{
		// Persisting across scene loads keeps the chosen rooms and item numbers alive; a hunt made
		// on a later visit leaves the hiding to the first one.
		if (instance != null) { Destroy (gameObject); return; }
		DontDestroyOnLoad (gameObject);
		CreateAndHidePresents ();
		// Assigned after the presents exist, so anything reading the instance sees a filled
		// presents array.
		instance = this;
	}
		
	/// <summary>
	/// Called from present receiver. 
	/// </summary>
	/// <param name='receiverIndex'>
	/// Receiver index. We know which of the 5 presents that was hit
	/// </param>
	/// <param name='present'>
	/// Present. A reference to which one was hit.
	/// </param>	
	public void OnPresentFound(int receiverIndex, ChristmasPresent present)
	{
		// Counted at once, before the coroutine's delays, so the count includes presents still
		// unwrapping.
		presentsFound ++;
		StartCoroutine(PresentFoundRoutine(receiverIndex, present));		
	}
	
	/// <summary>
	/// Presents coroutine.
	/// </summary>
	/// <param name='receiverIndex'>
	/// Receiver index.
	/// </param>
	/// <param name='present'>
	/// The present.
	/// </param>	
	IEnumerator PresentFoundRoutine(int receiverIndex, ChristmasPresent present)
	{
		// The pling plays first; the rustle waits for the pling's length plus 0.2 seconds, e.g. a
		// 0.5 s pling starts the rustle at 0.7 s.
		float waitTime = PlaySound(foundPling);
		yield return new WaitForSeconds(waitTime + 0.2f);		
		waitTime = PlaySound(paperRustle);
		
		// The wrapped present goes when the rustle starts and the unwrapped item replaces it.
		Destroy(present.gameObject);
		// receiverIndex must be 0 to 4, the slots filled in CreateAndHidePresents; the number
		// appended is 1 to 5, as RandomPool(6, 1) draws it.
		string textureName = "CristmasItems0" + presents[receiverIndex];
		
		GameObject unwrapped = (GameObject)Instantiate(unwrappedPresetPrefab);
		exSprite itemSprite = unwrapped.GetComponent<exSprite>();
		int textureIndex = itemSprite.atlas.GetIndexByName(textureName);
		itemSprite.SetSprite(itemSprite.atlas, textureIndex, false);
		unwrapped.animation.Play();
		
		// The item stays visible for the rustle's length, then flies to this object's position in
		// 1.5 s and is destroyed once the move ends.
		yield return new WaitForSeconds(waitTime);		
		iTween.MoveTo(unwrapped, this.transform.position, 1.5f);	
		
		yield return new WaitForSeconds(1.5f);
		Destroy(unwrapped);		
	}
	
	/// <summary>
	/// Creates and hides 5 presents in the room
	/// </summary>
	public void CreateAndHidePresents()
	{
		// we store 5 random numbers for the hidden cristmas item textures
		// we store the numbers for all rooms in randomrooms and hide the presents
		randomRooms = new RandomPool (6);
		// Draws without repeats, so the five presents hold five different items; the pool of rooms
		// likewise gives five different rooms out of six.
		RandomPool randomItems = new RandomPool(6, 1);
		RandomPool randomtextures = new RandomPool(9, 1);
		
		// Index i matches the receiverIndex given to present i, which PresentFoundRoutine uses to
		// look up its item.
		presents = new int[5];
		
		for(int i = 0; i < 5; i ++)
		{			
			GameObject present = (GameObject)Instantiate(christmasPresentPrefab);
			ChristmasPresent scp = present.GetComponent<ChristmasPresent>();
			scp.location = GetRandomFreeRoom();
			scp.receiverIndex = i;
			scp.presentTextureName = "CristmasPresent0" + randomtextures.GetRandomNumber();
			presents[i] = randomItems.GetRandomNumber();
		}
		
		// Once set to null, GetRandomFreeRoom would throw until CreateAndHidePresents runs again
		// and builds a new pool.
		randomRooms = null; // no meore need for the randomizer
	}
	
	/// <summary>
	/// Plays an audioclip and returns its length
	/// </summary>
	/// <returns>
	/// Its length.
	/// </returns>
	/// <param name='soundClip'>
	/// Sound clip.
	/// </param>
	float PlaySound(AudioClip soundClip)
	{
		// A single AudioSource is shared, so a new call cuts off whatever clip is playing.
		audio.clip = soundClip;
		audio.Play ();
		return soundClip.length;
	}
	
	/// <summary>
	/// Gets a random free room to hide a present in.
	/// </summary>
	/// <returns>
	/// The random free room.
	/// </returns>
	string GetRandomFreeRoom()
	{
		// Pool values 0 to 5 map onto the six rooms below; any other value gives an empty room
		// name.
		int r = randomRooms.GetRandomNumber();
		
		switch(r)
		{
		case(0): return "Room2_stairs";
		case(1): return "Room3_Kitchen";
		case(2): return "Room4_Dining";
		case(3): return "Room6_Sleeping";
		case(4): return "Room7_Attic1";
		case(5): return "Room8_Attic2";
		}
		
		return string.Empty;
	}
}
