/*
 * Builds the Krumelur pea scene. A row of peas carries KrumelurPeaManager, which holds the giant
 * pea prefab. There are three children, each with a clickable mouth area that holds a MouthPoint,
 * and a talking mouth on Pippi's body. The three bodies go to KrumelurAnimationManager, and the
 * mouth goes to KrumelurMain on the camera.
 */
using UnityEngine;

namespace Host
{
	// The Krumelur peas: the children eat the peas they are fed, and the last one grows into a giant pea.
	public static class Krumelur
	{
		public static void Create()
		{
			GameObject cam = Hub.Camera();
			Hub.BackButton(null, GoBackTo.PreviousLevel);
			GameObject giant = UnityHost.Asset(() => Build.Sprite("GiantPea", null, 0, 0, 0, 40, 40));
			GameObject peas = Build.Obj("Peas", null, 0, -300, -5);
			// Four peas named Pea0 to Pea3 at x -150, -50, 50 and 150.
			for (int i = 0; i < 4; i++) Build.Sprite("Pea" + i, peas, -150 + i * 100, 0, 0, 30, 30);
			peas.Add<KrumelurPeaManager>(m => m.giantPea = giant);
			GameObject character = Build.Obj("Character");
			GameObject[] bodies = new GameObject[3];
			string[] names = { "Tommy", "Annika", "Pippi" };
			for (int i = 0; i < 3; i++)
			{
				// The children stand 300 apart, at x -300, 0 and 300. Their bodies go into bodies
				// in the order of names, so index 2 is Pippi.
				GameObject kid = Build.Obj(names[i], character, -300 + i * 300, 100, 0);
				bodies[i] = Build.Sprite("Body", kid, 0, 0, 0, 150, 300);
				bodies[i].Anim("Idle", "Eating1", "Eating2", "Eating3", "Happy");
				// Each mouth area is clickable and holds a MouthPoint at its centre.
				GameObject mouthArea = Hub.Clickable(names[i] + "MouthArea", kid, 0, 80, 120, 120, -1);
				Build.Obj("MouthPoint", mouthArea, 0, 0, 0);
			}
			GameObject mouth = Build.Sprite("PippisMouth", bodies[2], 0, 100, -2, 30, 15);
			mouth.SpriteAnim("SpeakSprite");
			character.Add<KrumelurAnimationManager>(m => { m.tommyBody = bodies[0]; m.annikaBody = bodies[1]; m.pippiBody = bodies[2]; });
			cam.Add<KrumelurMain>(k => k.pippisMouth = mouth);
		}
	}
}
