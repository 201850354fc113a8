/*
 * Drives the BirthdayCandy scene through a Host.Session of scripted commands, steering Pippi's
 * head with the pointer under falling sweets. It then checks the score text, the best score saved
 * in PlayerPrefs and whether the replay button shows, and that no errors were logged. The second
 * test makes falling sweets straight from BirthdayMain's prefab to check where a bonus starts and
 * that a caught favourite adds one candy, capped at Inventory.MaxNrofCandies.
 */
using UnityEngine;
using Xunit;

public class BirthdayCandyTests
{
	// Moves Pippi's head (held by the pointer) under the lowest falling sweet of the kind wanted.
	static void Chase(Host.Session s, string kind, float seconds)
	{
		// The loop issues one touch for each FrameTime of the given time, about 400 touches for 8
		// seconds, and picks the target again before each one.
		Transform head = GameObject.Find("BirthdayMain/PippiHead").transform;
		for (float t = 0f; t < seconds; t += UnityHost.FrameTime)
		{
			Transform target = null;
			// Sweets more than 20 below the head count as passed and are skipped, and of the rest
			// the lowest wins: with the head at y 0, sweets at y -30, 40 and 90 give the one at
			// 40.
			foreach (Transform sweet in GameObject.Find("BirthdayMain/OtherObjects").transform)
				if (sweet.GetComponent<exSprite>().SpriteName.StartsWith(kind) && sweet.position.y > head.position.y - 20 && (target == null || sweet.position.y < target.position.y))
					target = sweet;
			// With no such sweet the pointer goes to x 0; the world height is always -250,
			// whatever the target's height.
			Vector3 p = Camera.main.WorldToScreenPoint(new Vector3(target != null ? target.position.x : 0f, -250f, 0f));
			s.Do("touch " + p.x + " " + p.y);
		}
	}

	[Fact]
	public void CaughtGoodSweetsScoreUntilABadOneEndsTheRoundAndTheBestIsSaved()
	{
		Host.Session s = Play.Load("BirthdayCandy", "wait 1", "touch 512 100", "release", "wait 0.5", "touch 512 100");
		Chase(s, "Good", 8f);
		int score = int.Parse(Play.Find("Score/ScoreText").GetComponent<exSpriteFont>().text);
		// Eight seconds of chasing must catch at least three good sweets; the count is kept to
		// compare with the saved best.
		Assert.True(score >= 3, "caught " + score);
		Chase(s, "Bad", 6f);
		s.Do("release");
		s.Do("wait 4");
		Assert.Equal(score.ToString(), PlayerPrefs.GetString("BirthdayScore"));
		Assert.True(Play.Find("ReplayButton").renderer.enabled);
		// The replay starts a new round; only sweets meet the head, also when it crosses the button.
		s.Do("click ReplayButton");
		s.Do("wait 0.5");
		Assert.False(Play.Find("ReplayButton").renderer.enabled);
		Assert.Equal("0", Play.Find("Score/ScoreText").GetComponent<exSpriteFont>().text);
		Play.Drag(s, GameObject.Find("BirthdayMain/PippiHead").transform.position, Vector3.zero, 0.5f);
		Chase(s, "Good", 6f);
		score = int.Parse(Play.Find("Score/ScoreText").GetComponent<exSpriteFont>().text);
		Assert.NotEqual(0, score);
		// A tap in the middle, where the hidden replay button stands, keeps the score; the head goes anywhere.
		s.Do("release");
		s.Do("touch 512 384");
		s.Do("release");
		// At least, not equal: sweets may still be caught between the release and the reading.
		Assert.True(int.Parse(Play.Find("Score/ScoreText").GetComponent<exSpriteFont>().text) >= score);
		s.Do("drag BirthdayMain/PippiHead/PippiDragArea 30 740");
		Assert.Empty(Play.Errors);
	}

	[Fact]
	public void TheBonusSweetStartsAboveTheTopAndACaughtFavouriteGoesToTheInventory()
	{
		Play.Load("BirthdayCandy", "wait 0.5");
		BirthdayMain main = Play.Find("BirthdayMain").GetComponent<BirthdayMain>();
		BirthdayFalling bonus = ((GameObject)Object.Instantiate(main.birthdayFallingPrefab)).GetComponent<BirthdayFalling>();
		bonus.Init(BirthdayFalling.TYPE_BONUS, main);
		Assert.True(bonus.transform.position.y > General.GetScrNorthPoint(), "at " + bonus.transform.position);
		int candies = Inventory.Instance.nrofCandies;
		BirthdayFalling favourite = ((GameObject)Object.Instantiate(main.birthdayFallingPrefab)).GetComponent<BirthdayFalling>();
		favourite.Init(BirthdayFalling.TYPE_FAVORITE, main);
		favourite.DoHit();
		// Min keeps the check right when the inventory is already full before the catch.
		Assert.Equal(System.Math.Min(candies + 1, Inventory.MaxNrofCandies), Inventory.Instance.nrofCandies);
	}
}
