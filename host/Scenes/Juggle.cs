/*
 * Builds the juggling scene. The score plates and round buttons come first, then the camera,
 * Pippi, HerrN with its poses and reaction trigger, and three walls that bound the play area.
 * Three prefab assets follow: the click collider, the porcelain piece that carries that collider,
 * and the counter. The spawner gets the piece prefab, and JuggleMain on the camera gets the
 * counter.
 */
using UnityEngine;

namespace Host
{
	// The juggling game: Pippi throws porcelain, taps keep it up, HerrN helps, the floor breaks it.
	public static class Juggle
	{
		public static void Create()
		{
			// The high score plate wakes before JuggleMain, which uses it in its Awake.
			Hub.HighScorePlate();
			// The round buttons hide themselves as they wake, before JuggleMain shows the Play button in its Awake.
			Hub.Clickable("PlayButton", null, 0, 0, 150, 150, -20).Add<GeneralRoundButton>();
			Hub.Clickable("ReplayButton", null, 0, 0, 150, 150, -20).Add<GeneralRoundButton>();
			GameObject cam = Hub.Camera();
			Hub.BackButton(null, GoBackTo.PreviousLevel);
			Hub.ScorePlate("Score", -400, 330);
			GameObject pippi = Hub.Character("Pippi", CharacterID.Pippi, null, -300, -200);
			pippi.collider.enabled = false;
			GameObject body = pippi.transform.Find("Body").gameObject;
			body.animation.AddClip(UnityHost.MakeAnimationClip("throw", 0.5f), "throw");
			// Eight frames for the vase that Pippi holds before she throws.
			Build.Sprite("Vase", body, 40, 150, -3, 60, 80, "Vase1", "Vase2", "Vase3", "Vase4", "Vase5", "Vase6", "Vase7", "Vase8");
			GameObject herrN = Hub.Clickable("HerrN", null, 250, -290, 100, 150);
			GameObject herrNBody = Build.Obj("HerrNBody", herrN);
			// One sprite per HerrN pose, all stacked at the same spot under HerrNBody.
			foreach (string pose in new[] { "Idle", "LCrouch", "SCrouch", "Jump", "Land", "Scared1", "Scared2", "Push1", "Push2" })
				Build.Sprite(pose, herrNBody, 0, 0, 0, 100, 150);
			// A trigger sphere of radius 150 centred 150 above HerrN, watched by
			// JuggleHerrNReactionCollider.
			Build.Obj("Reaction", herrN, 0, 150, 0).Add<SphereCollider>(c => { c.isTrigger = true; c.radius = 150f; }).gameObject.Add<JuggleHerrNReactionCollider>();
			herrN.Add<JuggleHerrN>();
			// Each array is x, y, width and height. The name comes from x: 0 is the floor, a
			// negative x the left wall and a positive x the right wall. For example, {-562, 0,
			// 100, 20000} gives WallLeft at x -562, 100 wide and 20000 tall. All three are 2000
			// deep.
			foreach (float[] b in new[] { new[] { 0f, -434f, 2000f, 100f }, new[] { -562f, 0f, 100f, 20000f }, new[] { 562f, 0f, 100f, 20000f } })
			{
				string name = b[0] == 0f ? "Floor" : b[0] < 0f ? "WallLeft" : "WallRight";
				Build.Obj(name, null, b[0], b[1], 0).Add<BoxCollider>(c => c.size = new Vector3(b[2], b[3], 2000f));
			}
			// The click collider is scaled to 100 by 100 by 20, and its empty mesh has unit
			// bounds, so its box collider spans that size.
			GameObject click = UnityHost.Asset(() =>
			{
				GameObject c = Build.Obj("ClickCollider");
				c.transform.localScale = new Vector3(100, 100, 20);
				c.Add<MeshFilter>(m => { m.mesh = new Mesh(); m.mesh.bounds = new Bounds(Vector3.zero, Vector3.one); });
				c.Add<MeshRenderer>();
				c.Add<BoxCollider>();
				c.Add<JuggleClickCollider>();
				return c;
			});
			GameObject piece = UnityHost.Asset(() =>
			{
				GameObject p = Build.Sprite("PorsalineVase", null, 0, 0, 0, 60, 80);
				// Mass 8 and drag 2 shape the fall; freezing Z keeps the piece in the play plane
				// between the walls.
				p.Add<Rigidbody>(r => { r.mass = 8f; r.drag = 2f; r.constraints = RigidbodyConstraints.FreezePositionZ; });
				p.Add<BoxCollider>();
				GameObject shards = Build.Obj("Shards", p);
				// Five shard sprites named 1 to 5, kept under Shards.
				for (int i = 1; i <= 5; i++) Build.Sprite(i.ToString(), shards, 0, 0, 0, 20, 20);
				p.Add<JuggleObject>(j => j.juggleClickColliderPrefab = click);
				return p;
			});
			Build.Obj("Spawner").Add<JuggleObjectSpawner>(s =>
			{
				// All eight porcelain kinds use the same piece prefab.
				s.juggleObjectPorsalineMing = s.juggleObjectPorsalineAngelica = s.juggleObjectPorsalineUrn = s.juggleObjectPorsalineVase = piece;
				s.juggleObjectPorsalinePot = s.juggleObjectPorsalineOctupus = s.juggleObjectPorsalinePlate = s.juggleObjectPorsalineDish = piece;
			});
			GameObject counter = UnityHost.Asset(() =>
			{
				GameObject c = Build.Obj("PorsalineCounter");
				// Three counter sprites at x 40, 80 and 120.
				for (int i = 1; i <= 3; i++) Build.Sprite(i.ToString(), c, i * 40, 0, 0, 30, 30);
				return c;
			});
			cam.Add<JuggleMain>(j => j.porsalineCounterPrefab = counter);
		}
	}
}
