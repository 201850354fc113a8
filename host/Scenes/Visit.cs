/*
 * Builds the visit scene. The rag-doll prefabs are registered once per run. The camera carries
 * VisitMain. The scene gets a spawner with its spawn point, one enter position per visitor, the
 * banging door, a loose chair, the three idling children and a screen-sized exit trigger.
 */
using UnityEngine;

namespace Host
{
	// The visitors: open the door to let the level's visitors in, then tilt the house to tip them out.
	public static class Visit
	{
		/// <summary>
		/// The order sets the enter positions 60 apart: Tjuv1 at x -200 and Adolf at 160.
		/// </summary>
		static readonly string[] Visitors = { "Tjuv1", "Tjuv2", "GalnaTjuren", "Polis1", "Polis2", "Prus", "Adolf" };
		/// <summary>
		/// This flag keeps the prefab registration to the first build of the scene in a run.
		/// </summary>
		static bool registered;

		public static void Create()
		{
			// Registration comes first, so the prefabs exist before anything in the scene can ask
			// for them.
			RegisterPrefabs();
			Hub.Camera().Add<VisitMain>();
			Hub.BackButton(null, GoBackTo.PreviousLevel);
			GameObject spawner = Build.Obj("RiggidBodySpawner");
			Build.Obj("SpawnPoint", spawner, 450, 0, 0);
			spawner.Add<VisitRiggidBodySpawner>();
			GameObject enter = Build.Obj("EnterPositions");
			for (int i = 0; i < Visitors.Length; i++) Build.Obj(Visitors[i] + "Position", enter, -200 + i * 60, 0, 0);
			GameObject door = Build.Obj("BangingDoor", null, 450, 0, 0);
			Hub.Clickable("CloseDoor", door, 0, 0, 100, 200).Anim("Knock");
			Build.Sprite("DoorOpen", door, 0, 0, 1, 100, 200);
			door.Add<VisitInviteVisitor>();
			GameObject loose = Build.Obj("LooseObjects");
			// The chair is a loose physics object with a Rigidbody and a box collider.
			Build.Sprite("Chair", loose, 0, -250, 0, 80, 80).Add<Rigidbody>().gameObject.Add<BoxCollider>();
			loose.Add<VisitLooseObjectManager>();
			GameObject characters = Build.Obj("Characters");
			foreach (string kid in new[] { "Pippi", "Annika", "Tommy" })
			{
				GameObject root = Build.Obj(kid, characters, kid == "Pippi" ? -350 : kid == "Annika" ? -250 : -150, -250, 10);
				GameObject body = Build.Sprite("Body", root, 0, 0, 0, 80, 160);
				body.Anim("Idle1", "Idle2", "Idle4", "Idle5", "HappyJump", "Happy");
				Build.Sprite("Mouth", Build.Sprite("Head", body, 0, 80, -1, 60, 60), 0, -15, -1, 30, 15).SpriteAnim("SpeakSprite");
				root.Add<VisitCharacterIdler>();
			}
			// A trigger the size of the 1024 by 768 screen, 2000 deep, watched by VisitExitGoal.
			Build.Obj("ExitGoal").Add<BoxCollider>(c => { c.isTrigger = true; c.size = new Vector3(1024, 768, 2000); }).gameObject.Add<VisitExitGoal>();
		}

		static void RegisterPrefabs()
		{
			if (registered) return;
			registered = true;
			foreach (string visitor in Visitors)
			{
				// A per-pass copy, so each asset lambda builds its own visitor.
				string n = visitor;
				UnityHost.RegisterPrefab("RaggDolls/" + n, UnityHost.Asset(() =>
				{
					GameObject root = Build.Obj(n);
					foreach (string part in new[] { "Body", "Head" })
					{
						// Body and head each get their own mesh, collider and Rigidbody, with the
						// head 50 above the body.
						GameObject p = Build.Obj(part, root, 0, part == "Head" ? 50 : 0, 0);
						p.Add<MeshFilter>(m => { m.mesh = new Mesh(); m.mesh.bounds = new Bounds(Vector3.zero, new Vector3(40, 50, 40)); });
						p.Add<MeshRenderer>();
						p.Add<BoxCollider>();
						p.Add<Rigidbody>();
					}
					Build.Sprite("Animation", root, 0, 0, -1, 60, 100);
					// Adolf alone gets a second animation sprite above the first.
					if (n == "Adolf") Build.Sprite("Animation2", root, 0, 60, -1, 60, 40);
					root.Add<VisitRigidBoddyCharacter>();
					return root;
				}));
			}
			// Adolf's weight is registered separately, as a plain physics sprite.
			UnityHost.RegisterPrefab("RaggDolls/AdolfWeight", UnityHost.Asset(() =>
			{
				GameObject weight = Build.Sprite("AdolfWeight", null, 0, 0, 0, 60, 60);
				weight.Add<Rigidbody>();
				weight.Add<BoxCollider>();
				return weight;
			}));
		}
	}
}
