/*
 * Drags two word tiles onto the speech bubble's hit planes, calls the character in with the
 * button, and checks the reaction animation against the words' combined rank.
 */
using UnityEngine;
using Xunit;

public class CursingTests
{
	[Fact]
	public void TwoWordsInTheBubbleMakePrussiluskanReactByTheirRanks()
	{
		Host.Session s = Play.Load("Cursing", "wait 3", "drag Starter/Tile0/Word SpeechBubble/HitPlanes/Plane1", "wait 0.5",
			"drag Starter/Tile1/Word SpeechBubble/HitPlanes/Plane0", "wait 0.2");
		Assert.True(Play.Find("PrussButton").renderer.enabled);
		Assert.True(Play.Find("CursingSoundManager").audio.isPlaying);
		int sum = Play.Find("Starter/Tile0/Word").GetComponent<Word>().GetCurseRanking() + Play.Find("Starter/Tile1/Word").GetComponent<Word>().GetCurseRanking();
		// A sum up to 3 gives Angry1, 4 or 5 gives Angry2, and anything higher gives Collapse;
		// ranks 2 and 3 sum to 5 and expect Angry2.
		string reaction = sum <= 3 ? "Angry1" : sum <= 5 ? "Angry2" : "Collapse";
		s.Do("wait 3");
		s.Do("click PrussButton");
		s.Do("wait 0.3");
		Animation pruss = Play.Find("Prussiluskan/Animation").animation;
		Assert.False(Play.Find("Door").renderer.enabled);
		Assert.True(pruss.IsPlaying("In"));
		s.Do("wait 2.5");
		Assert.True(pruss.IsPlaying(reaction), reaction);
		s.Do("wait 4");
		// Once the reaction is over, the door and the button show again.
		Assert.True(Play.Find("Door").renderer.enabled);
		Assert.True(Play.Find("PrussButton").renderer.enabled);
	}
}
