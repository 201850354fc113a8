using UnityEngine;
using Xunit;

public class JuggleTests
{
	[Fact]
	public void TapsScoreUntilFourPiecesBreakThenTheBestIsSavedAndReplayStartsAgain()
	{
		Host.Session s = Play.Load("Juggle", "wait 3", "click PlayButton", "wait 0.8");
		JuggleMain main = Camera.main.GetComponent<JuggleMain>();
		Assert.False(main.gameOver);
		s.Do("click ClickCollider(Clone)");
		s.Do("wait 0.1");
		int score = int.Parse(Play.Find("Score/ScoreText").GetComponent<exSpriteFont>().text);
		Assert.True(score >= 1, "a tap scores the multiplier");
		for (int i = 0; i < 60 && !main.gameOver; i++) s.Do("wait 1");
		Assert.True(main.gameOver);
		Assert.Null(GameObject.Find("PorsalineCounter(Clone)"));
		Assert.Equal(score, PlayerPrefs.GetInt("Juggle"));
		Assert.Equal(score.ToString(), Play.Find("HighScore/HighScoreText").GetComponent<exSpriteFont>().text);
		s.Do("wait 3");
		s.Do("click ReplayButton");
		s.Do("wait 2");
		Assert.False(main.gameOver);
		Assert.Equal("0", Play.Find("Score/ScoreText").GetComponent<exSpriteFont>().text);
	}
}
