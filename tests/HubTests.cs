/*
 * Tests the house that links the games together: where the intro ends, the logo screen, greetings
 * on entering a room, content for each weekday, game triggers, the game menu, bonus items, the
 * chest, coins and the back button. Each Play.Load starts the given scene, and its setup seeds VV_
 * keys in PlayerPrefs, or sets Settings.today through Play.Day, before the scene reads them.
 */
using System;
using UnityEngine;
using Xunit;

public class HubTests
{
	[Fact]
	public void IntroEndsInTheHallOnFirstPlayAndOnTheLogoScreenLater()
	{
		Play.Load("Intro", "wait 50");
		Assert.Equal("Room1_Hall", UnityHost.LoadedScene);
		Assert.Equal(1, PlayerPrefs.GetInt("VV_FirstPlay"));
		// With VV_FirstPlay already 1, the same intro ends on the logo screen instead.
		Play.Load("Intro", () => PlayerPrefs.SetInt("VV_FirstPlay", 1), "wait 50");
		Assert.Equal("LogoScreen", UnityHost.LoadedScene);
	}

	[Fact]
	public void LogoShowsTheLanguageAndItsButtonsLeadOn()
	{
		Play.Load("LogoScreen");
		Assert.Equal("LogoSE", Play.Find("Main Camera/Logo").GetComponent<exSprite>().SpriteName);
		Play.Load("LogoScreen", "click Main Camera/GameMenuButton", "wait 2");
		Assert.Equal("GameMenu", UnityHost.LoadedScene);
		// Settings.previousLevel records the scene the menu was opened from.
		Assert.Equal("LogoScreen", Settings.previousLevel);
	}

	[Fact]
	public void EnteringARoomGreetsOnceAnnouncesTheDayAndGivesTheKeyWhenDue()
	{
		Host.Session s = Play.Load("Room1_Hall", () => Play.Day(DayOfWeek.Tuesday), "wait 0.5");
		Assert.Equal("003_00", Play.Find("Pippi").audio.clip.name);
		Assert.Equal(1, PlayerPrefs.GetInt("VV_Visited_Room1_Hall"));
		// The day's activity is pending on entry and cleared once the day's clip has played.
		Assert.True(Settings.presentDailyActivity);
		s.Do("wait 2");
		Assert.Equal("004_02", Play.Find("Pippi").audio.clip.name);
		Assert.False(Settings.presentDailyActivity);

		// On a Tuesday with the cursing and dress states set, entering the kitchen gives the key
		// and records that it was given.
		s = Play.Load("Room3_Kitchen", () => { Play.Day(DayOfWeek.Tuesday); PlayerPrefs.SetInt("VV_Cursing_state", 1); PlayerPrefs.SetInt("VV_Dress_state", 1); }, "wait 2");
		Assert.Equal(1, PlayerPrefs.GetInt("VV_SecretKeyGiven"));
		Assert.NotNull(GameObject.Find("SecretKey(Clone)"));
		s.Do("wait 3");
		// After three seconds the key's scale is below 0.1.
		Assert.True(GameObject.Find("SecretKey(Clone)").transform.localScale.x < 0.1f, "the VV icon swallows the key");
	}

	[Fact]
	public void HerrNsNextIdleIsAnotherThanTheOneThatPlayed()
	{
		Host.Session s = Play.Load("Room1_Hall", "wait 0.5");
		Animation anim = Play.Find("HerrN/HerrNAnimation").animation;
		string last = null;
		for (int i = 0; i < 12; i++)
		{
			string playing = null;
			// Enumerating an Animation yields its states; the enabled one is taken as the idle now
			// playing.
			foreach (AnimationState state in anim) if (state.enabled) playing = state.name;
			// On the first pass last is null, so this also requires that some idle is playing.
			Assert.NotEqual(last, playing);
			last = playing;
			// Waits up to six seconds for the idle to end, then up to six seconds for the next one
			// to start.
			for (int t = 0; t < 60 && anim[last].enabled; t++) s.Do("wait 0.1");
			for (int t = 0; t < 60 && !anim.isPlaying; t++) s.Do("wait 0.1");
		}
	}

	[Fact]
	public void AFirstClickFindsTheGameThenOpensIt()
	{
		Host.Session s = Play.Load("Room7_Attic1", "wait 1", "click GameTriggerJam", "wait 1");
		// The first click only sets the game's state and shows its icon, and the room stays loaded
		// until the six-second wait.
		Assert.Equal(1, PlayerPrefs.GetInt("VV_Jam_state"));
		Assert.NotNull(GameObject.Find("_GameIcon2(Clone)"));
		Assert.Equal("Room7_Attic1", UnityHost.LoadedScene);
		s.Do("wait 6");
		Assert.Equal("Jam", UnityHost.LoadedScene);
		// With the state already 1, the same click opens the game within a second.
		Play.Load("Room7_Attic1", () => PlayerPrefs.SetInt("VV_Jam_state", 1), "wait 1", "click GameTriggerJam", "wait 1");
		Assert.Equal("Jam", UnityHost.LoadedScene);
		// The spotlight game is found in the bedroom, the sweets game in the dining room.
		Play.Load("Room6_Sleeping", "wait 1", "click GameTriggerHidePippi", "wait 7");
		Assert.Equal("HidePippi", UnityHost.LoadedScene);
		Play.Load("Room4_Dining", "wait 1", "click GameTriggerBirthdayCandy", "wait 7");
		Assert.Equal("BirthdayCandy", UnityHost.LoadedScene);
	}

	[Fact]
	public void GameMenuShowsFoundGamesAndItsIconsLeadToThem()
	{
		Play.Load("GameMenu", () => { PlayerPrefs.SetInt("VV_Jam_state", 1); PlayerPrefs.SetInt("VV_Coins_state", 1); PlayerPrefs.SetInt("VV_ShowCoinsGameTrigger", 1); }, "wait 0.5");
		Assert.True(Play.Find("_GameIcon_Jam/Frame/Icon").renderer.enabled);
		Assert.False(Play.Find("_GameIcon_Jam/Frame/Silhouette").renderer.enabled);
		Assert.False(Play.Find("_GameIcon_Visit/Frame/Icon").renderer.enabled);
		// The hall's game of today shows before it is found; the others of the week wait for their day.
		for (int i = 0; i < Host.Hub.Daily.Length; i++)
			Assert.Equal((DayOfWeek)((i + 1) % 7) == DateTime.Today.DayOfWeek, Play.Find("_GameIcon_" + Host.Hub.Daily[i] + "/Frame/Icon").renderer.enabled);
		Play.Load("GameMenu", () => { PlayerPrefs.SetInt("VV_Coins_state", 1); PlayerPrefs.SetInt("VV_ShowCoinsGameTrigger", 1); }, "wait 0.5", "click _GameIcon_Coins/Frame/Icon", "wait 3");
		// The coins icon leads to the stairs with the coin hunt running.
		Assert.Equal("Room2_stairs", UnityHost.LoadedScene);
		Assert.NotNull(CoinGameManager.instance);
		// A game opened from its icon goes back to the menu.
		Play.Load("GameMenu", () => PlayerPrefs.SetInt("VV_Jam_state", 1), "wait 0.5", "click _GameIcon_Jam/Frame/Icon", "wait 5", "click GameBackButton", "wait 3");
		Assert.Equal("GameMenu", UnityHost.LoadedScene);
	}

	[Fact]
	public void InfoButtonGivesPippisHintInARoomAndPresentsTheMenuOnce()
	{
		Play.Load("Room4_Dining", () => PlayerPrefs.SetInt("VV_Visited_Room4_Dining", 1), "wait 1", "click InfoButton", "wait 0.5");
		Assert.Equal("003_02", Play.Find("Pippi").audio.clip.name);
		Assert.True(Play.Find("Pippi").audio.isPlaying);
		Play.Load("GameMenu", "wait 0.5");
		// At half a second the menu is not yet marked as presented; by two seconds it is.
		Assert.Equal(0, PlayerPrefs.GetInt("VV_MenuPresented"));
		Play.Load("GameMenu", "wait 2");
		Assert.Equal(1, PlayerPrefs.GetInt("VV_MenuPresented"));
	}

	[Fact]
	public void TodaysBonusItemShowsAndAClickFindsIt()
	{
		Host.Session s = Play.Load("Room1_Hall", () => Play.Day(DayOfWeek.Wednesday), "wait 0.5");
		string item = PlayerPrefs.GetString("VV_BonusItemName");
		Assert.StartsWith("curseHidden", item);
		s.Do("wait 4");
		s.Do("click " + item);
		s.Do("wait 8");
		Assert.Equal(item, PlayerPrefs.GetString("VV_BonusCursesFound"));
		// A colon is added to both sides so that only a whole entry matches: for item
		// "curseHidden1" the check looks for "curseHidden1:" and finds nothing in
		// "curseHidden12:".
		Assert.DoesNotContain(item + ":", PlayerPrefs.GetString("VV_BonusCursesNotFound") + ":");
		Assert.Null(GameObject.Find(item));
	}

	[Fact]
	public void TheLockedChestRattlesAndTheKeyOpensItToKrumelur()
	{
		Host.Session s = Play.Load("Room8_Attic2", () => PlayerPrefs.SetInt("VV_Visited_Room8_Attic2", 1), "wait 1", "click SecretChest", "wait 0.2");
		Assert.True(Play.Find("SecretChest").animation.IsPlaying("Rattle"));
		Assert.Equal("ChestBang", Play.Find("SecretChest").audio.clip.name);
		s.Do("wait 1");
		Assert.Equal("023_00", Play.Find("Pippi").audio.clip.name);
		s.Do("wait 2");
		s.Do("click SecretChest");
		s.Do("wait 1");
		// A second click on the locked chest does not replay Pippi's line.
		Assert.False(Play.Find("Pippi").audio.isPlaying, "Pippi's line comes once");
		// With the key given, the chest opens and the Krumelur state is set.
		Play.Load("Room8_Attic2", () => { PlayerPrefs.SetInt("VV_Visited_Room8_Attic2", 1); PlayerPrefs.SetInt("VV_SecretKeyGiven", 1); }, "wait 1", "click SecretChest", "wait 1");
		Assert.Equal("ChestOpen", Play.Find("SecretChest").audio.clip.name);
		Assert.Equal(1, PlayerPrefs.GetInt("VV_Krumelur_state"));
	}

	[Fact]
	public void EachClickedCoinIsCollectedAndTheLastEndsTheHunt()
	{
		Host.Session s = Play.Load("Room2_stairs", () => { PlayerPrefs.SetInt("VV_Visited_Room2_stairs", 1); PlayerPrefs.SetInt("VV_Coins_state", 1); }, "wait 1", "click GameTriggerCoins", "wait 0.5");
		Assert.NotNull(CoinGameManager.instance);
		s.Do("click Coins(Clone)/Coin0");
		s.Do("wait 1");
		Assert.Null(GameObject.Find("Coins(Clone)/Coin0"));
		for (int i = 1; i < 5; i++) s.Do("click Coins(Clone)/Coin" + i);
		s.Do("wait 1");
		// The five coins are Coin0 to Coin4, and clicking the last one clears the manager.
		Assert.Null(CoinGameManager.instance);
	}

	[Fact]
	public void TheRoomsShowWhatBelongsToTheDay()
	{
		Play.Load("Room1_Hall", () => Play.Day(DayOfWeek.Monday), "wait 0.5");
		Assert.NotNull(GameObject.Find("DailyActivityChristmasTree"));
		Assert.Null(GameObject.Find("DailyActivityBirthday"));
		Play.Load("Room4_Dining", () => Play.Day(DayOfWeek.Monday), "wait 0.5");
		Assert.NotNull(GameObject.Find("ChristmasTree(Clone)"));
		// On a Sunday the dining room shows the birthday decorations and no tree.
		Play.Load("Room4_Dining", () => Play.Day(DayOfWeek.Sunday), "wait 0.5");
		Assert.NotNull(GameObject.Find("BirthdayDecorations(Clone)"));
		Assert.Null(GameObject.Find("ChristmasTree(Clone)"));
		Play.Load("GameMenu", () => Play.Day(DayOfWeek.Sunday), "wait 0.5");
		Assert.True(Play.Find("WeekdayNoteSunday/CurrentBg").renderer.enabled);
		Assert.False(Play.Find("WeekdayNoteMonday/CurrentBg").renderer.enabled);
	}

	[Fact]
	public void BackLeadsThroughTheLoadingSceneToThePreviousRoom()
	{
		Host.Session s = Play.Load("Room7_Attic1", () => PlayerPrefs.SetInt("VV_Jam_state", 1), "wait 1", "click GameTriggerJam", "wait 3");
		Assert.Equal("Jam", UnityHost.LoadedScene);
		s.Do("wait 2");
		s.Do("click GameBackButton");
		s.Do("wait 0.1");
		// A tenth of a second after the click the game is still loaded, and the room follows a
		// second later.
		Assert.Equal("Jam", UnityHost.LoadedScene);
		s.Do("wait 1");
		Assert.Equal("Room7_Attic1", UnityHost.LoadedScene);
		// From a room, back leads to the logo screen.
		s.Do("wait 2");
		s.Do("click GameBackButton");
		s.Do("wait 2");
		Assert.Equal("LogoScreen", UnityHost.LoadedScene);
	}
}
