/*
 * Plays the dress-up game reached from the bedroom on a Tuesday. Garments are dragged from the
 * clothes line onto characters, and each slot is checked by its sprite name. Dropping onto the
 * back button writes one PlayerPrefs key per character and slot. The second test writes such keys
 * itself, loads the hall under a decimal-comma culture, and checks that they are worn.
 */
using UnityEngine;
using Xunit;

public class DressTests
{
	/// <summary>
	/// Play.Find asserts that the slot exists, so a missing path fails here with its name.
	/// </summary>
	static string Worn(string slot) { return Play.Find(slot).GetComponent<exSprite>().SpriteName; }

	[Fact]
	public void GarmentsAndAccessoriesGoOnAndTheBackButtonSavesTheOutfits()
	{
		// The setup fixes the day and the dress state before the room loads, and the trigger click
		// then opens the game.
		Host.Session s = Play.Load("Room6_Sleeping", () => { Play.Day(System.DayOfWeek.Tuesday); PlayerPrefs.SetInt("VV_Dress_state", 1); }, "wait 1", "click GameTriggerDress", "wait 5");
		Assert.Null(GameObject.Find("ClothesLine/4"));
		GameObject blouse = Play.Find("ClothesLine/1/Blouse");
		Vector3 home = blouse.transform.position;
		// The 0.5-second hold keeps the finger on the target before the release.
		Play.Drag(s, Play.Find("ClothesLine/1/Blouse/Body").transform.position, Play.Find("Tommy/Body").transform.position, 0.5f);
		s.Do("wait 1");
		Assert.Equal("BlouseBody", Worn("Tommy/Body/UpperBodyClothing"));
		Assert.Equal("BlouseLeftArm", Worn("Tommy/Body/LeftArm/UpperLeftArmClothing"));
		// A used garment goes back to its place on the line and can be taken again.
		Assert.Equal(home, blouse.transform.position);
		Play.Drag(s, Play.Find("ClothesLine/1/Blouse/Body").transform.position, Play.Find("Annika/Body").transform.position, 0.5f);
		s.Do("wait 1");
		Assert.Equal("BlouseBody", Worn("Annika/Body/UpperBodyClothing"));

		Play.Drag(s, Play.Find("ClothesLine/2/Trousers/Body").transform.position, Play.Find("HerrN/HerrNBody").transform.position, 0.5f);
		s.Do("wait 1");
		GameObject herrNClothing = Play.Find("HerrN/Clothing");
		Assert.True(herrNClothing.renderer.enabled);
		// On HerrN the trousers go into one Clothing sprite rather than separate slots.
		Assert.Equal("HNTrousers", herrNClothing.GetComponent<exSprite>().SpriteName);
		Play.Drag(s, Play.Find("ClothesLine/2/Trousers/Body").transform.position, Play.Find("LillaG/LillaGCollider").transform.position, 0.5f);
		// Checked straight after the drag, before any wait, while the eating animation is still
		// playing.
		Assert.True(Play.Find("LillaG").animation.IsPlaying("LillaGEating"));
		s.Do("wait 1");

		// A dress replaces Tommy's top; dropped on the back button, it goes back to the line.
		GameObject dress = Play.Find("ClothesLine/3/Dress1");
		Vector3 dressHome = dress.transform.position;
		Play.Drag(s, Play.Find("ClothesLine/3/Dress1/Body").transform.position, Play.Find("Tommy/Body").transform.position, 0.5f);
		s.Do("wait 1");
		GameObject back = Play.Find("GameBackButton");
		Play.Drag(s, Play.Find("ClothesLine/3/Dress1/Body").transform.position, back.collider.bounds.center, 0.5f);
		s.Do("wait 1");
		Assert.Equal(dressHome, dress.transform.position);
		Assert.Empty(Play.Errors);

		GameObject cap = Play.Find("AccesoriesBucket/Cap");
		Play.Drag(s, cap.transform.position, Play.Find("Pippi/Body/Head").transform.position, 1f);
		s.Do("wait 0.5");
		Assert.Equal("Head", cap.transform.parent.name);
		Assert.Equal("Pippi", cap.transform.root.name);

		// Sets known local coordinates so the saved string and the position after reloading can be
		// compared with 3.25 and 41.75.
		cap.transform.localPosition = new Vector3(3.25f, 41.75f, cap.transform.localPosition.z);
		// Start and end are the same point, 25 right of and 25 below the button's centre, so this
		// drag acts as a press on the back button.
		Play.Drag(s, back.collider.bounds.center + new Vector3(25, -25, 0), back.collider.bounds.center + new Vector3(25, -25, 0));
		Assert.Equal("Dress1", PlayerPrefs.GetString("Tommy_Dress"));
		// Tommy's top is saved empty because the dress replaced it.
		Assert.Equal("", PlayerPrefs.GetString("Tommy_Top"));
		Assert.Equal("Blouse", PlayerPrefs.GetString("Annika_Top"));
		Assert.StartsWith("Cap_Head_(", PlayerPrefs.GetString("Pippi_Assesorie1"));
		// An empty accessory slot is saved as "empty_empty_empty".
		Assert.Equal("empty_empty_empty", PlayerPrefs.GetString("Pippi_Assesorie2"));
		s.Do("wait 4");
		Assert.Equal("Room6_Sleeping", Application.loadedLevelName);
		// Pippi wears the cap there just where it was put.
		Vector3 worn = Play.Find("Pippi/Body/Head/Cap(Clone)").transform.localPosition;
		Assert.Equal(3.25f, worn.x, 3);
		Assert.Equal(41.75f, worn.y, 3);
	}

	[Fact]
	public void ACharacterElsewhereWearsTheSavedOutfit()
	{
		// A device set to a decimal comma reads the saved outfit the same.
		try { WearTheSavedOutfitInTheHall(); } finally { System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture; }
	}

	static void WearTheSavedOutfitInTheHall()
	{
		Play.Load("Room1_Hall", () =>
		{
			// Set inside the setup, so the comma culture is already in force when the hall reads
			// the saved keys.
			System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("sv-SE");
			PlayerPrefs.SetString("Pippi_Dress", "Dress1");
			// Underscores separate the cap's name, its parent, then position, scale and rotation,
			// and the assertions below expect the position (5, 40, -10) and the scale 0.5 back.
			PlayerPrefs.SetString("Pippi_Assesorie1", "Cap_Head_(5.0, 40.0, -10.0)_(0.5, 0.5, 1.0)_(0.0, 0.0, 20.0)");
		}, "wait 0.5");
		Assert.Equal("Dress1Body", Worn("Pippi/Body/UpperBodyClothing"));
		Assert.True(Play.Find("Pippi/Body/UpperBodyClothing").renderer.enabled);
		GameObject cap = Play.Find("Pippi/Body/Head/Cap(Clone)");
		Assert.Equal(new Vector3(5, 40, -10), cap.transform.localPosition);
		Assert.Equal(0.5f, cap.transform.localScale.x);
	}
}
