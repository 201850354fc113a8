/*
 * Plays StayAwake. The helpers find the clock, find a risen letter, tap a component at its screen
 * centre, and count the named sleepers still parented under main.players. The first test taps
 * letters until the clock stops and expects game time 7 with all four sleepers awake. The second
 * leaves the letters untouched until the replay button shows, then checks that replay brings back
 * four awake sleepers and a running clock.
 */
using UnityEngine;
using Xunit;

public class StayAwakeTests
{
	static ClockEngine Clock() { return (ClockEngine)Object.FindObjectOfType(typeof(ClockEngine)); }

	// A letter that has risen to the top and can be tapped.
	static StayAwakeZScript TopLetter()
	{
		foreach (StayAwakeZScript z in Object.FindObjectsOfType(typeof(StayAwakeZScript)))
			if (z.isInTop && z.collider != null && z.transform.parent != null) return z;
		return null;
	}

	static void Tap(Host.Session s, Component c)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(c.collider.bounds.center);
		s.Do("touch " + p.x + " " + p.y);
		s.Do("release");
	}

	static int Awake(StayAwakeMain main)
	{
		int n = 0;
		foreach (string name in Host.StayAwake.Sleepers) if (GameObject.Find(name).transform.parent == main.players.transform) n++;
		return n;
	}

	[Fact]
	public void TappedLettersKeepTheSleepersAwakeUntilTheClockHasGoneRound()
	{
		Host.Session s = Play.Load("StayAwake", "wait 1", "click PlayButton", "wait 2");
		StayAwakeMain main = Camera.main.GetComponent<StayAwakeMain>();
		StayAwakeZScript first = null;
		// This polls in 0.1 second steps with no time limit until some letter rises.
		while (first == null) { s.Do("wait 0.1"); first = TopLetter(); }
		// The StayAwakeCharacter sits three parents above the letter.
		StayAwakeCharacter sleeper = first.transform.parent.parent.parent.GetComponent<StayAwakeCharacter>();
		for (int i = 0; i < 3; i++) Tap(s, first);
		s.Do("wait 0.5");
		// Unity's equality makes the destroyed letter compare equal to null.
		Assert.True(first == null, "three taps pop a letter");
		Assert.Equal(3, sleeper.zClicks);
		// A finger resting on a letter is one tap.
		StayAwakeZScript second = null;
		while (second == null) { s.Do("wait 0.1"); second = TopLetter(); }
		Vector3 at = Camera.main.WorldToScreenPoint(second.collider.bounds.center);
		// Four touches without a release are one held finger and must not pop the letter.
		for (int i = 0; i < 4; i++) s.Do("touch " + at.x + " " + at.y);
		s.Do("release");
		Assert.True(second != null && second.collider != null, "a held finger pops no letter");

		ClockEngine clock = Clock();
		// Letters are tapped in 0.1 second steps for at most 100 seconds, or until the clock
		// stops.
		for (float t = 0; t < 100f && !clock.stop; t += 0.1f)
		{
			StayAwakeZScript z = TopLetter();
			if (z != null) Tap(s, z);
			s.Do("wait 0.1");
		}
		Assert.Equal(7, clock.GetGameTime());
		Assert.Equal(4, Awake(main));
		s.Do("wait 10");
		Assert.True(Play.Find("ReplayButton").renderer.enabled);
		// The clock's explosion goes off again on the L key, after its first chain left the clock.
		UnityHost.SetKey(KeyCode.L, true);
		s.Do("wait 0.02");
		UnityHost.SetKey(KeyCode.L, false);
		s.Do("wait 4");
		Assert.Empty(Play.Errors);
	}

	[Fact]
	public void ThreeSleepersLoseTheRoundAndTheReplayButtonStartsANewOne()
	{
		Host.Session s = Play.Load("StayAwake", "wait 1", "click PlayButton");
		StayAwakeMain main = Camera.main.GetComponent<StayAwakeMain>();
		GameObject replay = Play.Find("ReplayButton");
		// The wait goes in one-second steps, up to 120 seconds, until the replay button shows.
		for (float t = 0; t < 120f && !replay.renderer.enabled; t += 1f) s.Do("wait 1");
		ClockEngine clock = Clock();
		Assert.True(clock.stop && clock.GetGameTime() < 7, "lost before the clock went round");
		// After losing, no StayAwakeCharacter is left under players.
		Assert.Empty(main.players.GetComponentsInChildren<StayAwakeCharacter>());

		s.Do("wait 2");
		s.Do("click ReplayButton");
		s.Do("wait 3");
		Assert.Equal(4, main.players.GetComponentsInChildren<StayAwakeCharacter>().Length);
		Assert.Equal(4, Awake(main));
		Assert.False(Clock().stop);
	}
}
