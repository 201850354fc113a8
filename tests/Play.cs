using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts a scene through the host, as `dotnet run --project host -- <Scene>` does, and plays commands.
public static class Play
{
	public static Session Load(string scene, params string[] commands)
	{
		Session s = Session.Start(scene);
		Assert.NotNull(s);
		foreach (string c in commands) s.Do(c);
		return s;
	}

	public static GameObject Find(string path)
	{
		GameObject go = GameObject.Find(path);
		Assert.True(go != null, "no object " + path);
		return go;
	}
}
