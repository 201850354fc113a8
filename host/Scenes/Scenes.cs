using UnityEngine;

namespace Host
{
	// The game's scenes, in build order: the first is where a run starts.
	public static class Scenes
	{
		public static void Register()
		{
			UnityHost.RegisterScene("Jam", Jam.Create);
		}
	}
}
