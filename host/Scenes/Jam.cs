/*
 * Builds the jam session scene: the camera with the jam logic, a timeline strip, HerrN made of
 * animated legs and body, and the instruments that play clips when tapped. The three instruments
 * and LillaG's head all sit under one Instruments object, and its JamInstrumentManager is added
 * only after all four exist. The three dancing children, an intro talk, an eraser button and the
 * camera's clap sound complete the scene.
 */
using UnityEngine;

namespace Host
{
	// The jam session: tap the instruments, tap HerrN to record a loop that plays back row by row.
	public static class Jam
	{
		public static void Create()
		{
			GameObject cam = Hub.Camera();
			Hub.BackButton(null, GoBackTo.PreviousLevel);
			cam.Add<JamMain>();
			GameObject timeline = Build.Sprite("TimeLineComponent", null, 0, -300, 0, 800, 60);
			timeline.Add<JamTimeLineComponent>();
			Build.Obj("Indicator", timeline);
			GameObject bar = Build.Obj("TimeLine", timeline);
			Build.Sprite("Bar", bar, 0, 0, 0, 760, 20);
			GameObject herrN = Build.Sprite("HerrN", null, 300, 0, 0, 150, 150);
			GameObject legs = Build.Sprite("HerrNLegs", herrN, 0, -50, -1);
			legs.Anim("HerrNLegsStomp");
			legs.SpriteAnim("HerrNLegsSprite");
			GameObject body = Build.Sprite("HerrNBody", herrN, 0, 30, -1);
			body.Anim("HerrNBodyClap", "HerrNBody");
			body.SpriteAnim("HerrNBodyClapSprite");
			GameObject instruments = Build.Obj("Instruments");
			string[] names = { "Drum", "Guitar", "Horn" };
			for (int i = 0; i < names.Length; i++)
			{
				// The instruments sit 150 apart on one row at y -100: Drum at -350, Guitar at -200
				// and Horn at -50.
				GameObject instrument = Build.Sprite(names[i], instruments, -350 + i * 150, -100, 0, 100, 100);
				instrument.Anim(names[i] + "Play");
				// A fresh local for each pass, so the lambda keeps this instrument's name even if
				// it runs after the loop has moved on.
				string clip = names[i];
				instrument.Add<JamInstrument>(j => j.instrument = Build.Clip(clip, 0.2f));
			}
			GameObject lillaG = Build.Sprite("LillaGHead", instruments, 100, -150, 0, 80, 80);
			lillaG.Anim("LillaGGunga");
			lillaG.Add<JamInstrument>(j => j.instrument = Build.Clip("LillaG", 0.2f));
			instruments.Add<JamInstrumentManager>();
			foreach (string kid in new[] { "Pippi", "Tommy", "Annika" })
			{
				// The x position comes from the name length: Pippi has 5 letters, 5 % 3 = 2,
				// giving -350 + 300 = -50, and Annika has 6, 6 % 3 = 0, giving -350.
				GameObject kidBody = Build.Sprite("Body", Build.Obj(kid, null, -350 + (kid.Length % 3) * 150, 150, 0), 0, 0, 0, 100, 200);
				kidBody.Anim(kid + "Dance");
				// Only Pippi gets a head with a talking mouth.
				if (kid == "Pippi") Build.Sprite("Mouth", Build.Sprite("Head", kidBody, 0, 100, -1, 80, 80), 0, -15, -1, 30, 15).SpriteAnim("SpeakSprite");
			}
			Build.Obj("JamIntroTalk").Add<JamIntroTalk>();
			Build.Sprite("Eraser", null, -450, -250, -1, 80, 80).Add<JamEraserButtonScript>();
			cam.Add<JamSoundSystem>(j => j.beatClap = Build.Clip("Clap", 0.1f));
		}
	}
}
