using UnityEngine;

namespace Host
{
	// The wall painting: pick a crayon and draw strokes on the wall.
	public static class WallPaint
	{
		public static void Create()
		{
			// Built before the camera, so the dragger pauses the drawing before the camera's strokes read a press.
			Hub.Clickable("DragBar", null, 0, 360, 1024, 40, -10).Add<WallPaintScreenDragger>();
			GameObject cam = Hub.Camera();
			Hub.BackButton(null, GoBackTo.PreviousLevel);
			GameObject overlays = Build.Obj("Overlays");
			Build.Sprite("Frame", overlays, 0, 0, -5, 1024, 40);
			GameObject noneOverlays = Build.Obj("NoneOverlays");
			GameObject bg = Build.Obj("Bg", noneOverlays, 0, 0, 10);
			bg.Add<MeshRenderer>(r => r.sharedMaterial = new Material(Shader.Find("Diffuse")) { mainTexture = new Texture2D(64, 64) });
			GameObject canvas = Build.Obj("Canvas", null, 0, 0, 5);
			canvas.Add<MeshFilter>();
			canvas.Add<MeshRenderer>();
			GameObject box = Build.Obj("WallPaintCrayonButtonBox", null, 0, -420, -10);
			Color[] colors = { Color.red, Color.green, Color.blue, Color.yellow, Color.magenta, Color.black };
			for (int i = 0; i < colors.Length; i++)
			{
				Color c = colors[i];
				Build.Sprite("CrayonButton" + (i + 1), box, -300 + i * 120, 0, 0, 60, 120).GetComponent<exSprite>().color = c;
			}
			box.Add<WallPaintCrayonButtonManager>();
			cam.Add<WallPaintMain>(w =>
			{
				w.crayon1 = new Texture2D(16, 16);
				w.crayonBrush = new Texture2D(16, 16);
				w.overlays = overlays;
				w.noneOverlays = noneOverlays;
				w.currentPickedCanvas = canvas;
			});
		}
	}
}
