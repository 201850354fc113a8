/*
 * Drives one falling sweet in the birthday game. Init picks the sweet's kind and sprite, places it
 * above the screen and tweens it down to DoDestroy. DoHit runs when Pippi touches it, and it
 * either applies the kind's reward or ends the round. After a loss, BirthdayMain uses FallOut and
 * SetFreeze to clear the screen. The static fields zDepth and fallSpeed are shared by every
 * instance, so each spawn nudges the depth and shortens later falls.
 */
using UnityEngine;

public class BirthdayFalling : MonoBehaviour {

	//Constants
	public const int TYPE_BAD = 0;
	public const int TYPE_GOOD = 1;
	public const int TYPE_FAVORITE = 2;
	public const int TYPE_BONUS = 3;

	//Member variables
	private float rotationSpeed;
	private int type;
	private bool freezed;
	/// <summary>
	/// Shared by all instances. Each Init lowers it by 0.0001, so after 100 spawns it is -2.01 and
	/// no two sweets share a depth.
	/// </summary>
	private static float zDepth = -2.0f;
	/// <summary>
	/// Shared fall duration in seconds. Each Init takes 0.01 off, down to a floor of 2, and a bad
	/// hit sets it back to 5.
	/// </summary>
	private static float fallSpeed = 5.0f;
	private BirthdayMain birthdayMain;
	private bool isFalling = true;

	private GameObject silverPlate;
	private int spriteId = -1;
	public GameObject fallingParts;

	Inventory inventoryInstance;
	CookingPlateOpenClose plate;

	public void Awake()
	{
		if (!Settings.IS_LITE_VERSION)
		{
			inventoryInstance = Inventory.Instance;
		}

		plate = GameObject.Find("SilverPlate/PlateTop").GetComponent<CookingPlateOpenClose>();
	
	}
	
	/// <summary>
	/// Must be called right after instantiation, because it sets the BirthdayMain and plate
	/// references that DoHit and DoDestroy use.
	/// </summary>
	public void Init(int _type, BirthdayMain _birthdayMain)
	{
		type = _type;
		birthdayMain = _birthdayMain;
		silverPlate = birthdayMain.GetSilverPlate();
		exSprite sprite = gameObject.GetComponent<exSprite>();

		if(type == TYPE_BAD)
		{
			// Int Random.Range excludes the upper bound, so bad sprites are 0 to 3, good 0 to 9
			// and favorite 0 to 4.
			spriteId = Random.Range(0, 4);
			sprite.SetSprite(sprite.atlas, sprite.atlas.GetIndexByName("BadFalling" + spriteId), false);
		}
		else if(type == TYPE_GOOD)
		{
			spriteId = Random.Range(0, 10);
			sprite.SetSprite(sprite.atlas, sprite.atlas.GetIndexByName("GoodFalling" + spriteId), false);
		}
		else if(type == TYPE_FAVORITE)
		{
			spriteId = Random.Range(0, 5);
			sprite.SetSprite(sprite.atlas, sprite.atlas.GetIndexByName("FavoriteFalling" + spriteId), false);
		}
		else if(type == TYPE_BONUS)
		{
			spriteId = 0;
			sprite.SetSprite(sprite.atlas, sprite.atlas.GetIndexByName("BonusFalling" + spriteId), false);
			// Marks a bonus as on screen, so BirthdayMain spawns no second bonus until DoDestroy
			// clears the flag.
			birthdayMain.SetBonusActive(true);

			transform.Rotate(Vector3.forward * 270);
		}

		gameObject.GetComponent<BoxCollider>().size = new Vector3(sprite.width, sprite.height, 1);

		// Gives 0 or -1, and 0 is turned into 1, so the spin direction is +1 or -1 with even odds.
		int randomDirection = -1 * Random.Range(0, 2);
		if(randomDirection == 0)
		{
			randomDirection = 1;
		}
		rotationSpeed = Random.Range(10, 60) * randomDirection;
		
		zDepth -= 0.0001f;
		
		// Insetting by one sprite size keeps the starting x inside the screen and starts y one
		// sprite height beyond the north point.
		float westPoint = General.GetScrWestPoint() + sprite.width;
		float eastPoint = General.GetScrEastPoint() - sprite.width;
		
		float northPoint = General.GetScrNorthPoint() + sprite.height;
		float southPoint = General.GetScrSouthPoint() - sprite.height;

		// In world space: the bonus sweet is already turned, and still starts above the top edge.
		transform.Translate(Random.Range(westPoint, eastPoint), northPoint, zDepth, Space.World);

		fallSpeed -= 0.01f;
		if(fallSpeed < 2)
		{
			fallSpeed = 2;
		}

		// Fall time varies by up to one second around fallSpeed, so with fallSpeed 3.9 the sweet
		// takes 2.9 to 4.9 seconds. iTween then calls DoDestroy by name.
		iTween.MoveTo(gameObject, iTween.Hash("y", southPoint, "time", fallSpeed + Random.Range(-1.0f, 1.0f), "easetype", iTween.EaseType.linear, "oncomplete", "DoDestroy"));
	}

	void Update()
	{
		if ( !freezed && type != TYPE_BONUS )
		{
			transform.Rotate(Vector3.forward * rotationSpeed * Time.deltaTime);
		}
	}
	
	public void FallOut()
	{
		SetFreeze(true);
		// Waits 2 seconds, then drops below the screen over 2 seconds and destroys itself.
		iTween.MoveTo(gameObject, iTween.Hash("y", General.GetScrHeight() * -1, "delay", 2.0f, "time", 2.0f, "easetype", iTween.EaseType.easeInOutQuint, "oncomplete", "DoDestroy"));
	}
	
	public void DoDestroy()
	{
		if ( type == TYPE_BONUS )
		{
			birthdayMain.SetBonusActive(false);
		}
		Destroy(gameObject);
	}

	public void SetFreeze(bool _state)
	{
		freezed = _state;
	}

	public void DoHit()
	{
		// Frozen or already hit sweets are ignored, so each sweet gives its effect at most once.
		if ( freezed ) return;

		if(!isFalling)
		{
			return;
		}
		
		isFalling = false;
		
		birthdayMain.PlayGetSound(type);
		
		if(type == TYPE_FAVORITE)
		{
			// Favorite sweets shrink into the silver plate and are not destroyed here. Because
			// isFalling stays false, GameOver leaves them alone.
			iTween.ScaleTo(gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 1.0f, "easetype", iTween.EaseType.easeOutCubic));
			iTween.MoveTo(gameObject, iTween.Hash("x", silverPlate.transform.position.x, "y", silverPlate.transform.position.y, "time", 1.0f, "easetype", iTween.EaseType.easeOutCubic));
			plate.OpenClose(0f, 1f);

			if (!Settings.IS_LITE_VERSION)
			{
				inventoryInstance.AddCandy(spriteId);
			}

			birthdayMain.FavoriteCandyEaten();
		}
		else if(type == TYPE_GOOD)
		{
			birthdayMain.IncreaseScore();
			// Range gives 3 to 6 and the loop includes the end value, so 4 to 7 pieces fly out.
			int pieces = Random.Range (3, 7);
			for (int i = 0; i <= pieces; i++) {
				GameObject part = (GameObject)Instantiate(fallingParts);
				part.GetComponent<BirthdayFallingParts>().SetPieceId(spriteId);
				part.transform.position = transform.position;
				
				Vector3 force = Vector3.up;
				force.x = Random.Range (-0.5f, 0.5f);
				part.rigidbody.AddForce(force * Random.Range(3000, 24000));
			}
			
			birthdayMain.GoodCandyEaten();

			DoDestroy();
		}
		else if(type == TYPE_BAD)
		{
			birthdayMain.GameOver();

			// The bad sweet is not destroyed here; GameOver makes it fall out with the rest.
			fallSpeed = 5;
		}
		else if(type == TYPE_BONUS)
		{
			// Range gives 8 to 15, so with the inclusive loop 9 to 16 pieces fly out.
			int pieces = Random.Range(8, 16);
			for (int i = 0; i <= pieces; i++) {
				GameObject part = (GameObject)Instantiate(fallingParts);
				part.GetComponent<BirthdayFallingParts>().MakeBonus();
				part.transform.position = transform.position;
				
				Vector3 force = Vector3.up;
				force.x = Random.Range (-0.5f, 0.5f);
				part.rigidbody.AddForce(force * Random.Range(3000, 24000));
			}

			birthdayMain.BonusCandyEaten();

			DoDestroy();
		}
	}
	
	public bool IsFalling()
	{
		return isFalling;
	}

}
