/*
 * Starts a juggling round, taps once, then lets the pieces fall until the game is over. It tracks
 * how high and how far sideways any piece went, checks that the score was saved as the best and
 * shown as the high score, and checks that replay resets the round.
 */
using UnityEngine;
using Xunit;

public class JuggleTests
{
	[Fact]
	public void TapsScoreUntilFourPiecesBreakThenTheBestIsSavedAndReplayStartsAgain()
	{
		Host.Session s = Play.Load("Juggle", "wait 3");
		Assert.True(Play.Find("PlayButton").renderer.enabled, "the Play button shows in the intro");
		s.Do("click PlayButton");
		s.Do("wait 0.8");
		JuggleMain main = Camera.main.GetComponent<JuggleMain>();
		Assert.False(main.gameOver);
		Assert.True(Play.Find("Pippi/Body/Head/Mouth").GetComponent<exSpriteAnimation>().IsPlaying("SpeakSprite"), "Pippi speaks as she throws");
		s.Do("click ClickCollider(Clone)");
		s.Do("wait 0.1");
		// int.Parse throws if the score text is not a whole number.
		int score = int.Parse(Play.Find("Score/ScoreText").GetComponent<exSpriteFont>().text);
		Assert.True(score >= 1, "a tap scores the multiplier");
		// Thrown and tapped pieces stay in the room, and each one lost breaks on the floor.
		float top = float.MinValue, side = 0f;
		// 600 steps of 0.1 seconds cap the wait at 60 seconds.
		for (int i = 0; i < 600 && !main.gameOver; i++)
		{
			s.Do("wait 0.1");
			foreach (Object o in Object.FindObjectsOfType(typeof(JuggleObject)))
			{
				Vector3 p = ((JuggleObject)o).transform.position;
				top = Mathf.Max(top, p.y);
				side = Mathf.Max(side, Mathf.Abs(p.x));
			}
		}
		Assert.InRange(top, 0f, 1000f);
		// Side is the largest absolute x, so pieces on both sides are checked against the same
		// 512.
		Assert.InRange(side, 0f, 512f);
		Assert.True(main.gameOver);
		Assert.Null(GameObject.Find("PorsalineCounter(Clone)"));
		// Only one tap was made, so the saved best must equal the score read right after it.
		Assert.Equal(score, PlayerPrefs.GetInt("Juggle"));
		Assert.Equal(score.ToString(), Play.Find("HighScore/HighScoreText").GetComponent<exSpriteFont>().text);
		s.Do("wait 3");
		s.Do("click ReplayButton");
		s.Do("wait 2");
		Assert.False(main.gameOver);
		Assert.Equal("0", Play.Find("Score/ScoreText").GetComponent<exSpriteFont>().text);
	}
}
