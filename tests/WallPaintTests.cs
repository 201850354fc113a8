using UnityEngine;
using Xunit;

public class WallPaintTests
{
	static StrokeRenderer[] Strokes() { return System.Array.ConvertAll(Object.FindObjectsOfType(typeof(StrokeRenderer)), o => (StrokeRenderer)o); }

	[Fact]
	public void StrokesKeepTheirCrayonsColoursAndComeBackAfterLeaving()
	{
		Host.Session s = Play.Load("WallPaint", "wait 2", "click WallPaintCrayonButtonBox/CrayonButton2", "wait 0.5");
		Assert.Equal(Color.green, Camera.main.GetComponent<StrokeRendererMain>().currentColor);
		s.Do("drag Canvas 700 500");
		s.Do("wait 0.2");
		int green = Strokes().Length;
		Assert.True(green >= 3, "a long stroke splits");
		Assert.Equal(3 + green, PlayerPrefs.GetInt("WallPaintRQ"));
		s.Do("click WallPaintCrayonButtonBox/CrayonButton5");
		s.Do("wait 0.5");
		s.Do("touch 300 300");
		s.Do("release");
		s.Do("wait 0.2");
		for (int pass = 0; pass < 2; pass++)
		{
			StrokeRenderer[] strokes = Strokes();
			Assert.Equal(green + 2, strokes.Length);
			foreach (StrokeRenderer stroke in strokes)
			{
				Color c = stroke.renderer.material.color;
				Assert.True(c == Color.green || c == Color.magenta || c == Color.white, stroke.name + " " + c);
				Assert.True(stroke.GetComponent<MeshFilter>().mesh.vertexCount >= 4, "a ribbon mesh or a dot");
			}
			Assert.Equal(green, System.Array.FindAll(strokes, st => st.renderer.material.color == Color.green).Length);
			Assert.Equal(Color.magenta, GameObject.Find("line" + (3 + green + 1) + "Screen0").renderer.material.color);
			s.Do("click GameBackButton");
			s.Do("wait 4");
			Assert.NotEqual("WallPaint", Application.loadedLevelName);
			s.Do("load WallPaint");
			s.Do("wait 1");
		}
		Assert.Empty(Play.Errors);
	}
}
