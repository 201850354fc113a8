/*
 * Starts hide and seek from the attic cupboard and checks that five of the six rooms got a hiding
 * key. It taps through the counting intro, then walks through the doors in Tour, clicking the one
 * hidden character in each scene, until five are found and the round ends.
 */
using UnityEngine;
using Xunit;

public class HideSeekTests
{
	static readonly string[] Tour = { "DoorToRoom8_Attic2", "DoorToRoom7_Attic1", "DoorToRoom6_Sleeping", "DoorToRoom4_Dining", "DoorToRoom3_Kitchen", "DoorToRoom2_stairs", "DoorToRoom1_Hall" };

	/// <summary>
	/// Returns 0 when the scene has no hidden character; otherwise it clicks the character by its
	/// parent/name path in quotes, waits three seconds, and returns 1.
	/// </summary>
	static int FindHidden(Host.Session s)
	{
		HideSeek_Character hidden = (HideSeek_Character)Object.FindObjectOfType(typeof(HideSeek_Character));
		if (hidden == null) return 0;
		s.Do("click \"" + hidden.transform.parent.name + "/" + hidden.name + "\"");
		s.Do("wait 3");
		return 1;
	}

	[Fact]
	public void CountingHidesFiveCharactersInFiveRoomsAndFindingThemAllEndsTheRound()
	{
		Host.Session s = Play.Load("Room7_Attic1", () => PlayerPrefs.SetInt("VV_Visited_Room7_Attic1", 1), "wait 1", "click GameTriggerHideSeek/Cupboard", "wait 6");
		int rooms = 0;
		foreach (string room in new[] { "Room1_Hall", "Room3_Kitchen", "Room4_Dining", "Room6_Sleeping", "Room7_Attic1", "Room8_Attic2" })
			if (PlayerPrefs.HasKey("HideSeek_" + room)) rooms++;
		Assert.Equal(5, rooms);
		// Ten clicks at 0.1-second intervals must leave the intro counter at "10".
		for (int i = 0; i < 10; i++) { s.Do("click HideSeekGameManager/Intro"); s.Do("wait 0.1"); }
		Assert.Equal("10", Play.Find("HideSeekGameManager/Intro").GetComponent<exSpriteFont>().text);
		s.Do("wait 4");
		int found = FindHidden(s);
		foreach (string door in Tour)
		{
			s.Do("click " + door);
			s.Do("wait 3");
			Assert.True(HideSeek_GameManager.instance != null, "the round goes on in " + UnityHost.LoadedScene);
			Assert.Empty(Play.Errors);
			found += FindHidden(s);
			// Stops at five so that no further door is clicked after the last find.
			if (found == 5) break;
		}
		Assert.Equal(5, found);
		s.Do("wait 5");
		Assert.True(HideSeek_GameManager.instance == null, "the round is over");
		s.Do("load Room7_Attic1");
		Assert.NotNull(GameObject.Find("GameTriggerHideSeek/Cupboard"));
		// Once the round is over, the saved hiding place is gone again.
		Assert.False(PlayerPrefs.HasKey("HideSeek_HidingPlace_Pippi"));
	}
}
