/*
 * Drags peas into the characters' mouth areas; a pea dropped elsewhere stays, and after the third
 * is eaten the peas are gone and the giant pea appears. The coins trigger flag is set only once
 * the outro has had time to play.
 */
using UnityEngine;
using Xunit;

public class KrumelurTests
{
	[Fact]
	public void FedPeasAreEatenAndTheLastGrowsIntoTheGiantPeaBeforeTheOutro()
	{
		Host.Session s = Play.Load("Krumelur", "wait 1", "drag Peas/Pea0 Character/Tommy/TommyMouthArea", "wait 1");
		Assert.Null(GameObject.Find("Peas/Pea0"));
		Assert.True(Play.Find("Character/Tommy/Body").animation.isPlaying);
		s.Do("drag Peas/Pea1 900 50");
		s.Do("wait 1");
		// A pea dropped away from any mouth is not eaten.
		Assert.NotNull(GameObject.Find("Peas/Pea1"));
		s.Do("drag Peas/Pea1 Character/Annika/AnnikaMouthArea");
		s.Do("wait 1");
		Assert.NotNull(GameObject.Find("Peas"));
		s.Do("drag Peas/Pea2 Character/Pippi/PippiMouthArea");
		s.Do("wait 1");
		Assert.Null(GameObject.Find("Peas"));
		Assert.NotNull(GameObject.Find("GiantPea(Clone)"));
		Assert.Equal(0, PlayerPrefs.GetInt("VV_ShowCoinsGameTrigger"));
		s.Do("wait 6");
		Assert.Equal(1, PlayerPrefs.GetInt("VV_ShowCoinsGameTrigger"));
	}
}
