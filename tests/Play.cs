using System;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts a scene through the host, as `dotnet run --project host -- <Scene>` does, and plays commands.
public static class Play
{
	public static Session Load(string scene, params string[] commands) { return Load(scene, null, commands); }

	// setup runs on the fresh state before the scene loads: saved progress, the day.
	public static Session Load(string scene, Action setup, params string[] commands)
	{
		Errors.Clear();
		UnityHost.Log = line => { if (line.StartsWith("Error")) Errors.Add(line); };
		Session s = Session.Start(scene, setup);
		Assert.NotNull(s);
		foreach (string c in commands) Assert.Equal("", s.Do(c));
		return s;
	}

	// What the scripts logged as errors (exceptions among them) since the last Load.
	public static readonly System.Collections.Generic.List<string> Errors = new System.Collections.Generic.List<string>();

	// Whether the game's voice starts a clip whose name begins so within the seconds given.
	public static bool Says(Session s, string clip, float within)
	{
		for (float t = 0f; t < within; t += 0.1f)
		{
			s.Do("wait 0.1");
			AudioSource voice = Find("GameController/GameVoice").audio;
			if (voice.isPlaying && voice.clip.name.StartsWith(clip)) return true;
		}
		return false;
	}

	public static GameObject Find(string path)
	{
		GameObject go = GameObject.Find(path);
		Assert.True(go != null, "no object " + path);
		return go;
	}

	// A day of the given weekday, the first start of that day.
	public static void Day(DayOfWeek day)
	{
		DateTime d = new DateTime(2026, 12, 7);
		Settings.today = d.AddDays(((int)day - (int)d.DayOfWeek + 7) % 7);
	}

	// Drags with the finger (and mouse) from one world point to another, holding at the end before the release.
	public static void Drag(Session s, Vector3 from, Vector3 to, float holdSeconds = 0f)
	{
		Vector3 a = Camera.main.WorldToScreenPoint(from), b = Camera.main.WorldToScreenPoint(to);
		s.Do("touch " + a.x + " " + a.y);
		for (int i = 1; i <= 10; i++) { Vector3 p = Vector3.Lerp(a, b, i / 10f); s.Do("touch " + p.x + " " + p.y); }
		for (float t = 0f; t < holdSeconds; t += UnityHost.FrameTime) s.Do("touch " + b.x + " " + b.y);
		s.Do("release");
	}
}
