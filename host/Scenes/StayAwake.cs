/*
 * Builds the stay-awake game. There is a bedroom, intro art, play and replay buttons and a debug
 * timer. Prefab assets are made for the row of four sleepers, the Z letter, the Z burst and the
 * clock with its explosion. All of these go to StayAwakeMain on the camera, along with the intro
 * objects and the objects it must keep.
 */
using UnityEngine;

namespace Host
{
	// Stay awake: four sleepers snore Z letters until the clock has gone round; taps pop the letters.
	public static class StayAwake
	{
		/// <summary>
		/// Their order sets their places from left to right.
		/// </summary>
		public static readonly string[] Sleepers = { "AnnikaSleeping", "TommySleeping", "PippiSleeping", "HerrNilssonSleeping" };

		// A sleeper: the box the letters rise from, the animated body (Pippi's arm), the eyes and Pippi's mouth.
		static void Sleeper(string name, GameObject players, float x)
		{
			GameObject s = Build.Obj(name, players, x, -200, 0);
			Build.Sprite("ZBOX", s, 0, 150, 0, 100, 100);
			GameObject anim = Build.Obj("Animation", s);
			anim.Anim(name + "Start", name + "1", name + "2", name + "3", name + "4", name + "End");
			// Pippi is told apart by her name's prefix. She gets her own head, an arm in place of
			// a body, and a talking mouth.
			bool pippi = name.StartsWith("Pippi");
			GameObject head = Build.Sprite(pippi ? "PippiHead" : "Head", anim, 0, 60, -1, 80, 80);
			Build.Sprite(pippi ? "ArmR" : "Body", anim, 0, 0, 0, 160, 100).SpriteAnim(name + "StartSprite", name + "EndSprite");
			Build.Sprite("Eyes", head, 0, 10, -1, 40, 15).SpriteAnim(name + "Eyes1Sprite", name + "Eyes2Sprite", name + "Eyes3Sprite", name + "Eyes4Sprite");
			if (pippi) Build.Sprite("Mouth", head, 0, -20, -1, 30, 15).SpriteAnim("SpeakSprite");
		}

		public static void Create()
		{
			GameObject cam = Hub.Camera();
			Hub.BackButton(null, GoBackTo.PreviousLevel);
			GameObject background = Build.Sprite("Bedroom", null, 0, 0, 500, 1024, 768);
			GameObject intro = Build.Sprite("IntroPicture", null, 0, 100, 10, 300, 200);
			GameObject play = Hub.Clickable("PlayButton", null, 0, -100, 150, 150, -20);
			play.Add<GeneralRoundButton>();
			GameObject replay = Hub.Clickable("ReplayButton", null, 0, -100, 150, 150, -20);
			replay.Add<GeneralRoundButton>();
			GameObject debugTimer = Build.Obj("DebugTimer", null, 450, 350, 0);
			debugTimer.Add<TextMesh>();
			debugTimer.Add<MeshRenderer>();
			GameObject players = UnityHost.Asset(() =>
			{
				GameObject p = Build.Obj("Players");
				// The four sleepers stand 240 apart, at x -360, -120, 120 and 360.
				for (int i = 0; i < Sleepers.Length; i++) Sleeper(Sleepers[i], p, -360 + i * 240);
				return p;
			});
			GameObject z = UnityHost.Asset(() => Build.Sprite("Z", null, 0, 0, 0, 10, 10));
			GameObject zSvikt = UnityHost.Asset(() =>
			{
				GameObject svikt = Build.Obj("ZSvikt");
				// Four sprites named 0 to 3 at x -45, -15, 15 and 45.
				for (int i = 0; i < 4; i++) Build.Sprite("" + i, svikt, -45 + i * 30, 0, 0, 10, 10);
				svikt.Add<Zsvikt>();
				return svikt;
			});
			GameObject clock = UnityHost.Asset(() =>
			{
				GameObject c = Build.Sprite("Clock", null, 0, 250, -10, 200, 200);
				Build.Sprite("Lilla", c, 0, 0, -1, 10, 60);
				// Two hands, Lilla and Stora, with Stora one unit further forward.
				Build.Sprite("Stora", c, 0, 0, -2, 10, 90);
				GameObject explosion = Build.Obj("Explosion", c);
				// The explosion's particles last half a second and start with emission off.
				explosion.Add<ParticleSystem>(ps => { ps.duration = 0.5f; ps.enableEmission = false; });
				explosion.Add<ClockExplosion>();
				c.Add<ClockEngine>();
				return c;
			});
			cam.Add<StayAwakeMain>(m =>
			{
				m.playersPrefab = players;
				m.zPrefab = z;
				m.zSviktPrefab = zSvikt;
				m.gameClockPrefab = clock;
				m.zFinalColor = Color.red;
				m.debugTimer = debugTimer;
				m.introGameObjects = new[] { intro, play };
				m.doNotDestroy = new[] { replay, debugTimer, background };
			});
		}
	}
}
