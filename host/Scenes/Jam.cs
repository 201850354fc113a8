using UnityEngine;

namespace Host
{
	// The jam session: HerrN conducts, the instruments play, the timeline shows the loop.
	public static class Jam
	{
		public static void Create()
		{
			GameObject cam = Hub.Camera();
			Hub.BackButton(null, GoBackTo.PreviousRoom);
			cam.Add<JamMain>();
			GameObject timeline = Build.Sprite("TimeLineComponent", null, 0, -300, 0, 800, 60);
			timeline.Add<JamTimeLineComponent>();
			Build.Obj("Indicator", timeline);
			GameObject bar = Build.Obj("TimeLine", timeline);
			Build.Sprite("Bar", bar, 0, 0, 0, 760, 20);
			GameObject herrN = Build.Sprite("HerrN", null, 300, 0, 0, 150, 150);
			GameObject legs = Build.Sprite("HerrNLegs", herrN, 0, -50, 0);
			legs.Anim("HerrNLegsStomp");
			legs.SpriteAnim("HerrNLegsSprite");
			GameObject body = Build.Sprite("HerrNBody", herrN, 0, 30, 0);
			body.Anim("HerrNBodyClap");
			body.SpriteAnim("HerrNBodyClapSprite");
			herrN.Add<JamHerrNAnimationSystem>();
		}
	}
}
