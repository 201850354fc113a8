using UnityEngine;
using Xunit;

public class HidePippiTests
{
	[Fact]
	public void PlayHidesPippiWhoCallsOutUntilTheLightFindsHer()
	{
		Host.Session s = Play.Load("HidePippi", "wait 3", "click PlayButton", "wait 0.5");
		Assert.False(Play.Find("PlayButton").renderer.enabled);
		bool called = false;
		for (int i = 0; i < 30 && !called; i++)
		{
			s.Do("wait 0.5");
			AudioSource voice = Play.Find("GameController/GameVoice").audio;
			called = voice.isPlaying && voice.clip.name.StartsWith("017_02");
		}
		Assert.True(called, "she calls out while hidden");
		s.Do("click LightCone/LightConeCircle");
		s.Do("wait 0.5");
		Assert.StartsWith("017_04", Play.Find("GameController/GameVoice").audio.clip.name);
		Assert.True(Play.Find("PlayButton").renderer.enabled);
	}
}
