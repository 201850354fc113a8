/*
 * Builds the rope walker. The camera is shared by several components that place things against the
 * view. There are buttons, a timer, the audience, the score and high-score displays, helper
 * arrows, the background and music. Pippi hangs on a hinge, and a mover walks her along the rope.
 * A game controller on the camera gets the replay button and the prefabs for helper rings, win
 * poses and the intro screen.
 */
using UnityEngine;

namespace Host
{
	// The rope walker in the attic: Pippi balances across a rope from left to right.
	public static class RopeWalker
	{
		public static void Create()
		{
			// The camera is built with an offset of -50. Its Camera component is kept for the
			// high-score plate, the background and the back button.
			GameObject cam = Hub.Camera(-50f);
			Camera camera = cam.GetComponent<Camera>();
			// Kept so its transform can be given to the game controller below.
			GameObject replay = Hub.Clickable("Replay_Button", null, 0, 100, 120, 60);
			replay.Add<AC_Button>();
			Hub.Clickable("Quit_Button", null, 450, 330, 80, 60).Add<AC_Button>();
			Build.Obj("AC_TimerObject").Add<AC_Timer>();
			Build.Obj("IntroAnim").Anim("Intro");
			Build.Obj("AudienceObject").Add<A0016_Audience>();
			GameObject highScore = Build.Obj("HighScoreObject");
			Build.Obj("HighScore_Display", highScore).Add<TextMesh>().gameObject.Add<MeshRenderer>();
			highScore.Add<A0016_Highscore>();
			// The round replay button shows behind Replay_Button, so one tap replays and hides it.
			Hub.Clickable("ReplayButtonA0016", null, 0, 100, 120, 60, 1).Add<A0016_ReplayButton>();
			Hub.ScorePlate("ScoreA0016", -400, 330);
			GameObject best = Build.Obj("HighScoreA0016", null, 0, 0, 10);
			Build.Obj("HighScoreText", best).Add<exSpriteFont>();
			Build.Obj("Stars", best).Add<ParticleSystem>(p => p.playOnAwake = false);
			best.Add<A0016_HighScorePlate>(h => h.myCamera = camera);
			Build.Sprite("Right_Help_Arrow", null, 0, 0, 5, 40, 40).Add<A0016_HelperArrow>();
			Build.Sprite("Left_Help_Arrow", null, 0, 0, 5, 40, 40).Add<A0016_HelperArrow>();
			Build.Sprite("Background", null, 0, 0, 40, 1024, 768).Add<A0016_AutoplaceBg>(b => b.myCamera = camera);
			Build.Obj("BgMusic").Add<A0016_BgMusic>();
			GameObject back = Hub.Clickable("GameBackButton", null, -450, 330, 80, 80);
			// The back button needs a Transition next to A0016_GameBackButton, which is set to
			// return to the previous room.
			back.Add<Transition>();
			back.Add<A0016_GameBackButton>(b => { b.myCamera = camera; b.backTo = GoBackTo.PreviousRoom; });

			// Pippi on her hinge, and the mover that walks her along the rope.
			GameObject pivot = Hub.Clickable("Pippi_Pivot", null, -350, 0, 80, 240);
			// The hinge spring is set to strength 10 with damping 2.
			HingeJoint hinge = pivot.Add<HingeJoint>(h => h.spring = new JointSpring { spring = 10f, damper = 2f });
			GameObject body = Build.Sprite("Pippi_Body", pivot, 0, 0, 0, 80, 200);
			// The first animation of the body loops.
			body.SpriteAnim("SpeakSprite1").animations[0].wrapMode = WrapMode.Loop;
			GameObject bodyPivot = Build.Obj("Body_Pivot", body);
			GameObject head = Build.Sprite("Pippi_Head", Build.Obj("Head_Pivot", bodyPivot, 0, 90, 0), 0, 0, -1, 70, 70);
			Build.Sprite("Pippi_1_Mouth", head, 0, -15, -1, 30, 15, "Mouth_Phys", "Mouth_WinRight", "Mouth_WinLeft").Add<A0016_MouthAnim>();
			GameObject fallAnim = Build.Obj("Pippi_FallAnim", bodyPivot);
			GameObject fall = Build.Obj("Fall", fallAnim);
			fall.Anim("Fall");
			fallAnim.Add<A0016_PippiAnim>(a => a.fall = fall);
			// The mover starts at Pippi's x of -350 and is given her pivot and hinge.
			Build.Obj("Mover", null, -350, 0, 0).Add<A0016_PippiController>(m => { m.pippi = pivot; m.hinge = hinge; });

			// The camera also carries a Transition.
			cam.Add<Transition>();
			cam.Add<A0016_GameController>(c =>
			{
				c.replayButton = replay.transform;
				// The helper ring prefab flashes at speed 2.
				c.helperRingPrefab = UnityHost.Asset(() => Build.Sprite("HelperRing", null, 0, 0, 0, 120, 120).Add<A0016_Helper>(h => h.flashingSpeed = 2f).transform);
				// There are win poses for each end: one at x 350 on the right and one at x -350 on
				// the left.
				c.pippiWin = UnityHost.Asset(() => Build.Sprite("Pippi_Win", null, 350, 0, 0, 100, 240).transform);
				c.pippiWinLeft = UnityHost.Asset(() => Build.Sprite("Pippi_WinLeft", null, -350, 0, 0, 100, 240).transform);
				c.introScreen = UnityHost.Asset(() =>
				{
					GameObject intro = Build.Sprite("IntroScreen", null, 0, 0, 1, 1024, 768);
					intro.Add<AudioSource>(a => a.playOnAwake = false);
					GameObject text = Build.Obj("Text", intro, 0, 0, -1);
					// The credits sprite starts hidden.
					Build.Sprite("Credits", text, 0, 0, 0, 400, 200).renderer.enabled = false;
					Hub.Clickable("Start_Button", intro, 0, -200, 160, 80, -2).Add<AC_Button>();
					Hub.Clickable("Switch_Button", intro, 300, -300, 80, 80, -2).Add<AC_Button>();
					// The intro screen has two 4 by 4 textures as its screens.
					intro.Add<A0016_IntroScreen>(i => i.screens = new[] { new Texture2D(4, 4), new Texture2D(4, 4) });
					return intro.transform;
				});
			});
		}
	}
}
