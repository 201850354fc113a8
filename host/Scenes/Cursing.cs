/*
 * Builds the cursing scene. It sets up six word tiles under Starter and a speech bubble with two
 * word places and two hit planes. Pippi gets a speaking body, and Prussiluskan gets animated body,
 * mouth and eyes behind a door, with a button to call her.
 */
using UnityEngine;

namespace Host
{
	// The cursing game: Pippi's words go into the speech bubble, and the button calls Prussiluskan.
	public static class Cursing
	{
		public static void Create()
		{
			Hub.Camera();
			Hub.BackButton(null, GoBackTo.PreviousLevel);
			GameObject starter = Build.Obj("Starter");
			for (int i = 0; i < 6; i++)
			{
				// The tiles form a grid of three columns and two rows: i % 3 gives the column, i /
				// 3 the row. Tile 4 lands at (-240, -300).
				GameObject tile = Build.Obj("Tile" + i, starter, -400 + (i % 3) * 160, -200 - (i / 3) * 100, 0);
				GameObject word = Hub.Clickable("Word", tile, 0, 0, 140, 60);
				Build.Obj("Text", word, 0, 0, -1).Add<TextMesh>().gameObject.Add<MeshRenderer>();
				word.Add<Word>();
			}
			starter.Add<Starter>();
			GameObject bubble = Hub.Clickable("SpeechBubble", null, 0, 200, 500, 160);
			GameObject places = Build.Obj("WordPlaceholders", bubble);
			Build.Obj("Place0", places, -120, 0, -1);
			Build.Obj("Place1", places, 120, 0, -1);
			GameObject planes = Build.Obj("HitPlanes", bubble);
			// Plane0 covers the right half of the bubble and Plane1 the left, the reverse of the
			// order of Place0 and Place1.
			Hub.Clickable("Plane0", planes, 125, 0, 250, 160, -1);
			Hub.Clickable("Plane1", planes, -125, 0, 250, 160, -1);
			bubble.Add<SpeechBubble>();
			Build.Obj("CursingSoundManager").Add<CursingSoundManager>();
			GameObject pippi = Build.Obj("Pippi", null, -350, 50, 0);
			GameObject body = Build.Sprite("Body", pippi, 0, 0, 0, 100, 200);
			body.Anim("Speak");
			Build.Sprite("Mouth", Build.Sprite("Head", body, 0, 100, -1, 80, 80), 0, -15, -1, 30, 15).SpriteAnim("SpeakSprite");
			// At z 5, Prussiluskan is behind the door at z 0.
			GameObject pruss = Build.Obj("Prussiluskan", null, 350, 50, 5);
			GameObject prussAnim = Build.Obj("Animation", pruss);
			prussAnim.Anim("In", "Angry1", "Angry2", "Out1", "Collapse");
			GameObject head = Build.Sprite("Head", Build.Sprite("Body", prussAnim, 0, 0, 0, 100, 200), 0, 100, -1, 80, 80);
			GameObject mouth = Build.Sprite("Mouth", head, 0, -15, -1, 30, 15);
			mouth.Anim("SurprisedMouth", "SpeakMouth", "CollapseMouth");
			// The mouth and the eyes each carry both an Animation and an exSpriteAnimation.
			mouth.SpriteAnim("Talk");
			GameObject eyes = Build.Sprite("Eyes", head, 0, 15, -1, 40, 15);
			eyes.Anim("SurprisedEyes", "AngryEyes", "CollapseEyes");
			eyes.SpriteAnim("Blink");
			Build.Sprite("Door", null, 350, 50, 0, 200, 300);
			GameObject button = Hub.Clickable("PrussButton", null, 150, -300, 100, 100);
			button.Add<GeneralSoundPlayer>();
			button.Add<PrussButton>();
		}
	}
}
