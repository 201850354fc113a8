/*
 * Builds the spotlight scene: intro sprite, play button, Pippi in a container with an idle body
 * and speaking mouth, and a light cone whose clickable circle hangs at its lower edge.
 */
using UnityEngine;

namespace Host
{
	// The spotlight game: Pippi hides in the dark, and the light cone's circle finds her.
	public static class HidePippi
	{
		public static void Create()
		{
			Hub.Camera();
			Hub.BackButton(null, GoBackTo.PreviousLevel);
			Build.Sprite("FindIntroAnimation", null, 0, 200, 0, 300, 100);
			Hub.Clickable("PlayButton", null, 0, -250, 120, 120, -10).Add<GeneralRoundButton>();
			GameObject container = Build.Obj("PippiContainer", null, 200, -100, 0);
			GameObject body = Build.Sprite("Body", Build.Obj("Pippi", container), 0, 0, 0, 100, 200);
			body.Anim("Idle5");
			Build.Sprite("Mouth", Build.Sprite("Head", body, 0, 100, -1, 80, 80), 0, -15, -1, 30, 15).SpriteAnim("SpeakSprite");
			GameObject cone = Build.Sprite("LightCone", null, 200, 100, -5, 200, 400);
			Hub.Clickable("LightConeCircle", cone, 0, -200, 200, 120, -1);
			// global:: picks the component type, since this static class is also named HidePippi.
			Build.Obj("HidePippi").Add<global::HidePippi>();
		}
	}
}
