/*
 * Builds Efraim's dance scene: Pippi with her mouth, four sailors with dance clips and shoe sprite
 * clips, play and replay buttons, score plates, and under EfraimMain six dance buttons and six
 * show sprites. EfraimMain gets two short silent clips as its good and bad sounds.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	// Efraim's dance: the show buttons light up a chain of moves, and the dance buttons repeat it.
	public static class Efraim
	{
		public static void Create()
		{
			Hub.Camera().Add<GeneralSoundPlayer>();
			Hub.BackButton(null, GoBackTo.PreviousLevel);
			Build.Sprite("PippiMouth", null, -300, 150, -1, 30, 15).SpriteAnim("PippiSpeakSprite");
			Build.Sprite("EfraimPippi", null, -300, 100, 0, 150, 300, "Pippi0", "Pippi1", "Pippi2", "Pippi3", "Pippi4", "Pippi5", "Pippi6", "Pippi7");
			GameObject sailors = Build.Obj("Sailors");
			List<string> shoes = new List<string>();
			// The seven shoe clips run from Pose0ShoesSprite to Pose6ShoesSprite, and the first is
			// the default.
			for (int i = 0; i <= 6; i++) shoes.Add("Pose" + i + "ShoesSprite");
			foreach (string name in new[] { "Sailor1", "Sailor2", "Sailor3", "SailorBad" })
			{
				// The x is read before the sailor is parented, and the Shoes go under the sailor,
				// not under Sailors. The sailors therefore land at 100, 200, 300 and 400.
				GameObject sailor = Build.Sprite(name, sailors, 100 + sailors.transform.childCount * 100, 150, 0, 80, 200);
				sailor.Anim("Idle", "Knas1", "Knas2", "Knas3", "Pose1", "Pose2", "Pose3", "Pose4", "Pose5", "Pose6");
				Build.Sprite("Shoes", sailor, 0, -100, -1, 80, 20).SpriteAnim(shoes.ToArray());
			}
			Hub.Clickable("PlayButton", null, 0, 0, 150, 150, -20).Add<GeneralRoundButton>();
			Hub.Clickable("ReplayButton", null, 0, 0, 150, 150, -20).Add<GeneralRoundButton>();
			Hub.ScorePlate("Score", -400, 330);
			Hub.HighScorePlate();
			GameObject main = Build.Obj("EfraimMain");
			GameObject buttons = Build.Obj("EfraimButtons", main);
			GameObject shows = Build.Obj("EfraimShow", main);
			for (int i = 1; i <= 6; i++)
			{
				string dance = "ButtonDancemove" + i;
				// The x is -375 + 107 × i, so from -268 for i = 1 to 267 for i = 6. Each atlas has
				// the move's frame and a "b" frame.
				Hub.Clickable(dance, buttons, -375 + i * 107, -300, 90, 90).GetComponent<exSprite>().atlas = Build.Atlas(dance, dance + "b");
				// GetChild(i - 1) is the button just created, as long as these are the only
				// children of EfraimButtons.
				buttons.transform.GetChild(i - 1).gameObject.Add<EfraimButton>();
				Build.Sprite("ButtonShowmove" + i, shows, -375 + i * 107, -150, 0, 90, 90).Add<EfraimShow>();
			}
			main.Add<GeneralSoundPlayer>();
			main.Add<EfraimMain>(m => { m.goodSound = Build.Clip("Good", 0.3f); m.badSound = Build.Clip("Bad", 0.5f); });
		}
	}
}
