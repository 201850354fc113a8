/*
 * Taps instruments in the jam game and checks playback, recording into the loop, the loop
 * replaying with recording off, and the eraser emptying it. Playing checks any AudioSource on the
 * main camera by clip name, and UntilPlayed polls it in 0.1-second steps.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class JamTests
{
	static bool Playing(string clip)
	{
		return Camera.main.GetComponents<AudioSource>().Any(a => a.isPlaying && a.clip != null && a.clip.name == clip);
	}

	// Seconds until the clip plays again, or -1 within the time given.
	static float UntilPlayed(Host.Session s, string clip, float within)
	{
		// t is read before its own wait is added, so a clip found on the first step returns 0, not
		// 0.1.
		for (float t = 0f; t < within; t += 0.1f)
		{
			s.Do("wait 0.1");
			if (Playing(clip)) return t;
		}
		return -1f;
	}

	[Fact]
	public void TappedInstrumentsPlayAndWhileRecordingGoIntoTheLoopUntilErased()
	{
		Host.Session s = Play.Load("Jam", "wait 2", "click Instruments/Drum");
		Assert.True(Playing("Drum"));
		Assert.True(Play.Find("Instruments/Drum").animation.isPlaying);
		JamSoundSystem jam = Camera.main.GetComponent<JamSoundSystem>();
		s.Do("click HerrN");
		s.Do("wait 0.5");
		Assert.True(jam.record);
		Assert.True(Play.Find("HerrN/HerrNBody").animation.IsPlaying("HerrNBody"), "the arm moves with the rows");
		// Precision 1 compares the y value rounded to one decimal.
		Assert.Equal(-300f, Play.Find("TimeLineComponent").transform.position.y, 1);
		s.Do("click Instruments/Guitar");
		s.Do("wait 0.5");
		// The recorded guitar must come round again between 6.5 and 8.5 seconds after the
		// half-second wait.
		Assert.InRange(UntilPlayed(s, "Guitar", 9f), 6.5f, 8.5f);
		// With recording off the loop goes on playing what was recorded.
		s.Do("click HerrN");
		s.Do("wait 0.5");
		Assert.False(jam.record);
		Assert.NotEqual(-1f, UntilPlayed(s, "Guitar", 9f));
		s.Do("click Eraser");
		s.Do("wait 0.5");
		// After erasing, the guitar must stay silent for a full nine seconds.
		Assert.Equal(-1f, UntilPlayed(s, "Guitar", 9f));
	}
}
