/*
 * Plays the rope walker. Start opens the intro, presses start and clicks Pippi, so the controller
 * must report that it is holding. One test steers her to the end and checks the saved record and
 * the return to Room7_Attic1. The other leaves her alone until she falls, then checks the replay
 * buttons and a fresh round. It also checks that the back button follows Settings.previousLevel.
 */
using UnityEngine;
using Xunit;

public class RopeWalkerTests
{
	static Host.Session Start()
	{
		Host.Session s = Play.Load("RopeWalker", "wait 2", "click IntroScreen(Clone)/Start_Button", "wait 1", "click Pippi_Pivot");
		Assert.True(GameObject.Find("Mover").GetComponent<A0016_PippiController>().isHolding);
		return s;
	}

	[Fact]
	public void BalancedToTheEndSheSetsARecordAndGoesBackToTheAttic()
	{
		Host.Session s = Start();
		A0016_PippiController mover = GameObject.Find("Mover").GetComponent<A0016_PippiController>();
		Transform pippi = GameObject.Find("Pippi_Pivot").transform;
		float last = 0f;
		// The player pushes against her lean and against its growth.
		for (int i = 0; i < 1000 && !mover.CheckIfEndPos(); i++)
		{
			// The push is minus 0.15 times the tilt plus 6 times its change, clamped to ±1. For
			// example, tilt 2 after 1.9 gives -(0.3 + 0.6) = -0.9, and she is released 180 units
			// to the left of her pivot.
			float tilt = mover.GetTilt(), push = Mathf.Clamp(-(tilt * 0.15f + (tilt - last) * 6f), -1f, 1f);
			last = tilt;
			Vector3 p = Camera.main.WorldToScreenPoint(pippi.position + new Vector3(push * 200f, 0, 0));
			s.Do("release " + p.x + " " + p.y);
		}
		Assert.True(mover.CheckIfEndPos());
		s.Do("wait 0.5");
		int score = PlayerPrefs.GetInt("ROPEWALKER");
		// Any record from 10 to 13 passes, and the high score text must show that same number.
		Assert.InRange(score, 10, 13);
		Assert.Equal(score.ToString(), GameObject.Find("HighScoreA0016/HighScoreText").GetComponent<exSpriteFont>().text);
		s.Do("wait 3");
		Assert.Equal("Room7_Attic1", UnityHost.LoadedScene);
	}

	[Fact]
	public void AFallShowsReplayAndReplayStartsANewRound()
	{
		Host.Session s = Start();
		// With no input for six seconds she falls.
		s.Do("wait 6");
		Assert.True(GameObject.Find("Replay_Button").renderer.enabled);
		Assert.True(GameObject.Find("Mover").GetComponent<A0016_PippiController>().GetFallingState());
		Assert.True(GameObject.Find("ReplayButtonA0016").renderer.enabled);
		s.Do("click Replay_Button");
		Assert.False(GameObject.Find("Replay_Button").renderer.enabled);
		s.Do("click Pippi_Pivot");
		s.Do("wait 0.5");
		Assert.False(GameObject.Find("ReplayButtonA0016").renderer.enabled, "no replay button over the new round");
		Assert.Equal("0", GameObject.Find("ScoreA0016/ScoreText").GetComponent<exSpriteFont>().text);
		Assert.False(GameObject.Find("Mover").GetComponent<A0016_PippiController>().GetFallingState());
		// The ROPEWALKER record reads 0 here.
		Assert.Equal(0, PlayerPrefs.GetInt("ROPEWALKER"));
		// Come from the game menu, the back button leads back there.
		Settings.previousLevel = "GameMenu";
		s.Do("click GameBackButton");
		s.Do("wait 4");
		Assert.Equal("GameMenu", UnityHost.LoadedScene);
	}
}
