/*
 * Reads the game's hidden list of moves by reflection, plays the expected move, and checks the
 * score, Pippi's sprite and the sailor's pose; it then plays a wrong move and checks that the
 * round ends with the best score saved.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class EfraimTests
{
	[Fact]
	public void RepeatedMovesScoreAndAWrongOneEndsTheRoundWithTheBestSaved()
	{
		Host.Session s = Play.Load("Efraim", "wait 4", "click PlayButton", "wait 3");
		EfraimMain main = Play.Find("EfraimMain").GetComponent<EfraimMain>();
		// GetField returns null if the private field is renamed, and the GetValue call then
		// throws.
		int[] moves = (int[])typeof(EfraimMain).GetField("movesArray", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(main);
		s.Do("click EfraimMain/EfraimButtons/ButtonDancemove" + moves[0]);
		s.Do("wait 0.2");
		Assert.Equal("1", Play.Find("Score/ScoreText").GetComponent<exSpriteFont>().text);
		Assert.Equal("Pippi" + moves[0], Play.Find("EfraimPippi").GetComponent<exSprite>().SpriteName);
		Assert.True(Play.Find("Sailors/Sailor1").animation.IsPlaying("Pose" + moves[0]));
		s.Do("wait 3");
		// Read again after the wait so the next expected move is current.
		moves = (int[])typeof(EfraimMain).GetField("movesArray", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(main);
		// For a move from 1 to 6 this gives another in the same range (3 gives 4, 6 gives 1), so
		// the click is always wrong.
		s.Do("click EfraimMain/EfraimButtons/ButtonDancemove" + (moves[0] % 6 + 1));
		s.Do("wait 0.2");
		Assert.Equal("Pippi7", Play.Find("EfraimPippi").GetComponent<exSprite>().SpriteName);
		Assert.Equal("1", PlayerPrefs.GetString("EfraimScore"));
	}
}
