/*
 * Builds the sweet-catching scene: camera with sound player, back button, plate, replay button,
 * score plates, and under BirthdayMain the head that catches sweets. The falling sweet and the
 * burst of parts it scatters are built as assets. The sweet holds the parts asset, and
 * BirthdayMain receives only the sweet asset.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	// The sweet catching: Pippi's head catches falling sweets, good ones score and a bad one ends the round.
	public static class BirthdayCandy
	{
		public static void Create()
		{
			GameObject cam = Hub.Camera();
			cam.Add<GeneralSoundPlayer>();
			Hub.BackButton(cam, GoBackTo.PreviousLevel);
			Build.Obj("IpadInstructionsPosition");
			GameObject plate = Build.Sprite("SilverPlate", null, 400, -300, 0, 150, 60);
			Build.Sprite("PlateTop", plate, 0, 30, -1, 150, 60).Add<CookingPlateOpenClose>();
			// In front of the head's depth, so that only sweets meet the head and a tap finds the button first.
			Hub.Clickable("ReplayButton", null, 0, 0, 150, 150, -100).Add<GeneralRoundButton>();
			Hub.ScorePlate("Score", -400, 330);
			Hub.HighScorePlate();
			GameObject main = Build.Obj("BirthdayMain");
			Build.Obj("FavoriteObjects", main);
			Build.Obj("OtherObjects", main);
			GameObject head = Build.Obj("PippiHead", main, 0, -250, 0);
			// The head is a kinematic trigger with a rigidbody. Sweets touching it are reported
			// without physics pushing the head around.
			head.Add<BoxCollider>(c => { c.isTrigger = true; c.size = new Vector3(120, 100, 100); });
			head.Add<Rigidbody>(r => r.isKinematic = true);
			GameObject face = Build.Sprite("Head", Build.Obj("Pippi", head), 0, 0, 0, 120, 120);
			face.Anim("SpeakBirthday", "EatingHead", "KnasHead");
			face.Add<AnimationHelper>(h => h.ex2dAnimations = new[] { face.SpriteAnim("SpeakSprite") });
			Hub.Clickable("PippiDragArea", head, 0, -40, 200, 200, -5);
			head.Add<BirthdayPippi>();
			List<string> sprites = new List<string>();
			// The sweet's atlas order is fixed by these loops, giving twenty elements. Indexes 0
			// to 3 are bad, 4 to 13 good, 14 to 18 favourite and 19 the bonus, and a new sweet
			// shows BadFalling0.
			for (int i = 0; i < 4; i++) sprites.Add("BadFalling" + i);
			for (int i = 0; i < 10; i++) sprites.Add("GoodFalling" + i);
			for (int i = 0; i < 5; i++) sprites.Add("FavoriteFalling" + i);
			sprites.Add("BonusFalling0");
			// The parts asset is built first because the sweet's builder captures it as the value
			// for fallingParts.
			GameObject parts = UnityHost.Asset(() =>
			{
				GameObject p = Build.Obj("FallingParts");
				p.Add<Rigidbody>();
				Build.Sprite("Piece", p, 0, 0, 0, 10, 10, "ParticleBonus");
				p.Add<BirthdayFallingParts>();
				return p;
			});
			GameObject falling = UnityHost.Asset(() =>
			{
				GameObject f = Build.Sprite("Sweet", null, 0, 0, 0, 60, 60, sprites.ToArray());
				f.Add<BoxCollider>();
				f.Add<BirthdayFalling>(b => b.fallingParts = parts);
				return f;
			});
			main.Add<BirthdayMain>(m => m.birthdayFallingPrefab = falling);
		}
	}
}
