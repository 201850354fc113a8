/*
 * Starts a round, waits up to 15 seconds for the hidden character's call, clicks the light cone
 * onto her, and checks the found clip and the returning Play button.
 */
using UnityEngine;
using Xunit;

public class HidePippiTests
{
	[Fact]
	public void PlayHidesPippiWhoCallsOutUntilTheLightFindsHer()
	{
		Host.Session s = Play.Load("HidePippi", "wait 3", "click PlayButton", "wait 0.5");
		Assert.False(Play.Find("PlayButton").renderer.enabled);
		Assert.True(Play.Says(s, "017_02", 15f), "she calls out while hidden");
		s.Do("click LightCone/LightConeCircle");
		s.Do("wait 0.5");
		Assert.StartsWith("017_04", Play.Find("GameController/GameVoice").audio.clip.name);
		Assert.True(Play.Find("PlayButton").renderer.enabled);
	}
}
