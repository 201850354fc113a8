/*
 * Exercises the tea party. Setup lambdas run before the scene loads and set the weekday, the saved
 * Cooking string and the inventory. The tests drag treats and cups onto characters and poll the
 * body animation for the reaction. Plate reads plateContentCount from the scene's
 * TeaPartyController, and the tests check how the plate count, stored cookies and inventory
 * change.
 */
using UnityEngine;
using Xunit;

public class TeaPartyTests
{
	/// <summary>
	/// This is one cookie record with sugar 70 and no frosting. Joining copies of it stores that
	/// many cookies, named Cookie01_0 upward on the plate.
	/// </summary>
	const string SweetCookie = "<cookie><name>Cookie01</name><Frosting>false</Frosting><back>RGBA(0.900, 0.800, 0.600, 1.000)</back><scale>(1.0, 1.0, 1.0)</scale><Recepie>Sugar=70:</Recepie></cookie>";

	[Fact]
	public void TreatsAndPouredCupsAreServedAndTheCharactersReactByTaste()
	{
		// With two cookies saved and the inventory cleared, the plate must hold two.
		Host.Session s = Play.Load("TeaParty", () => { Play.Day(System.DayOfWeek.Tuesday); PlayerPrefs.SetString("Cooking", SweetCookie + SweetCookie); Inventory.Instance.ClearInventory(); }, "wait 7");
		int onPlate = Plate();
		Assert.Equal(2, onPlate);
		// Treats are dropped 305 units above Tommy's position.
		Vector3 tommy = Play.Find("Characters/Tommy").transform.position + new Vector3(0, 305, 0);
		Play.Drag(s, Play.Find("_cookieParent/Cookie01_0").transform.position, tommy);
		// A sweet cookie pleases Tommy.
		Animation tommyBody = Play.Find("Characters/Tommy/Body").animation;
		bool pleased = false, refused = false;
		// Forty polls at 0.1 seconds cover four seconds. One happy or delicious frame sets
		// pleased, and one disgusting or hot frame sets refused.
		for (int i = 0; i < 40; i++)
		{
			s.Do("wait 0.1");
			pleased |= tommyBody.IsPlaying("Happy") || tommyBody.IsPlaying("Delicious");
			refused |= tommyBody.IsPlaying("Disgusting") || tommyBody.IsPlaying("Hot");
		}
		Assert.True(pleased && !refused);
		// Serving one of the two stored cookies leaves one in CookingParser and one fewer on the
		// plate.
		Assert.Equal(1, CookingParser.GetCookieCount());
		Assert.Equal(onPlate - 1, Plate());

		ContainerGrabby cup = Play.Find("_dynamicObjects/CupTommy").GetComponent<ContainerGrabby>();
		Vector3 jug = Play.Find("_dynamicObjects/LemonadeJug").transform.position;
		// The jug is dragged to a point offset 40 right and 60 down from the cup, with 1.5 as the
		// drag's extra argument. The cup must then hold lemonade above MIN_LIQUID.
		Play.Drag(s, jug, cup.transform.position + new Vector3(40, -60, 0), 1.5f);
		s.Do("wait 1");
		Assert.Equal(LiquidType.Lemonade, cup.LiquidType);
		Assert.True(cup.currentLiquidLevel > ContainerGrabby.MIN_LIQUID);
		Play.Drag(s, cup.transform.position, tommy);
		s.Do("wait 4");
		// After Tommy drinks, the cup is back at MIN_LIQUID.
		Assert.Equal(ContainerGrabby.MIN_LIQUID, cup.currentLiquidLevel);

		// A second visit counts its own plate: the last cookie empties it, and Pippi says so.
		s.Do("click GameBackButton");
		s.Do("wait 4");
		s.Do("load TeaParty");
		s.Do("wait 7");
		// The reloaded scene counts only the cookie still stored, so its plate holds one.
		Assert.Equal(1, Plate());
		Play.Drag(s, Play.Find("_cookieParent/Cookie01_0").transform.position, tommy);
		Assert.True(Play.Says(s, "019_04", 4f), "the empty plate is noticed");
	}

	[Fact]
	public void ThePlateShowsTheNewestFifteenCookiesAndCandiesInFrontOfThem()
	{
		Play.Load("TeaParty", () =>
		{
			Play.Day(System.DayOfWeek.Tuesday);
			// Thirty-two cookies are saved. Cookie01_31 must be shown and Cookie01_16 must not.
			PlayerPrefs.SetString("Cooking", string.Concat(System.Linq.Enumerable.Repeat(SweetCookie, 32)));
			Inventory.Instance.ClearInventory();
			Inventory.Instance.AddCandy(1);
			Inventory.Instance.AddCandy(2);
		}, "wait 7");
		Assert.NotNull(GameObject.Find("_cookieParent/Cookie01_31"));
		Assert.Null(GameObject.Find("_cookieParent/Cookie01_16"));
		float nearestCookie = float.MaxValue, farthestCandy = float.MinValue;
		// Candies are the children that carry InventoryItem, and the rest are cookies. Every
		// candy's z must be smaller than every cookie's z.
		foreach (Transform item in Play.Find("_cookieParent").transform)
			if (item.GetComponent<InventoryItem>() != null) farthestCandy = Mathf.Max(farthestCandy, item.position.z);
			else nearestCookie = Mathf.Min(nearestCookie, item.position.z);
		Assert.True(farthestCandy < nearestCookie, "the candies lie on top of the cookies");
	}

	[Fact]
	public void ABunTakenFromTheInventoryIsGoneFromIt()
	{
		Play.Load("TeaParty", () => Inventory.Instance.ClearInventory(), "wait 0.1");
		Inventory.Instance.AddBun(new BunData());
		// GetBuns(3) returns the single bun and removes it, so the second call returns none.
		Assert.Single(Inventory.Instance.GetBuns(3));
		Assert.Empty(Inventory.Instance.GetBuns(3));
	}

	static int Plate() { return ((TeaPartyController)Object.FindObjectOfType(typeof(TeaPartyController))).plateContentCount; }

	[Fact]
	public void PippiTakesNoSecondTreatWhileSheEats()
	{
		Host.Session s = Play.Load("TeaParty", () => { Play.Day(System.DayOfWeek.Tuesday); PlayerPrefs.SetString("Cooking", SweetCookie + SweetCookie); Inventory.Instance.ClearInventory(); }, "wait 7");
		Vector3 pippi = Play.Find("Characters/Pippi").transform.position + new Vector3(0, 305, 0);
		// The second cookie is dropped on Pippi while she is still eating the first. It must not
		// become Inactive, while the first one must.
		Grabby first = Play.Find("_cookieParent/Cookie01_0").GetComponent<Grabby>(), second = Play.Find("_cookieParent/Cookie01_1").GetComponent<Grabby>();
		Play.Drag(s, first.transform.position, pippi);
		Play.Drag(s, second.transform.position, pippi);
		Assert.Equal(GrabbyState.Inactive, first.state);
		Assert.NotEqual(GrabbyState.Inactive, second.state);
	}

	[Fact]
	public void TheTableIsDressedForChristmasAndTheBirthday()
	{
		// Play.Day sets the weekday before load. Monday must bring the Christmas decorations and
		// Sunday the birthday ones.
		Play.Load("TeaParty", () => Play.Day(System.DayOfWeek.Monday), "wait 0.5");
		Assert.NotNull(GameObject.Find("ChristmasDecorations(Clone)"));
		Play.Load("TeaParty", () => Play.Day(System.DayOfWeek.Sunday), "wait 0.5");
		Assert.NotNull(GameObject.Find("BirthdayDecorations(Clone)"));
	}
}
