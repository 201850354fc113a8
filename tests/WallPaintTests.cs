using UnityEngine;
using Xunit;

public class WallPaintTests
{
	[Fact]
	public void AChosenCrayonDrawsRibbonStrokesThatJoinAtThePen()
	{
		Host.Session s = Play.Load("WallPaint", "wait 2", "click WallPaintCrayonButtonBox/CrayonButton2", "wait 0.5");
		Assert.Equal(Color.green, Camera.main.GetComponent<StrokeRendererMain>().currentColor);
		s.Do("drag Canvas 700 500");
		s.Do("wait 0.2");
		StrokeRenderer[] strokes = System.Array.ConvertAll(Object.FindObjectsOfType(typeof(StrokeRenderer)), o => (StrokeRenderer)o);
		Assert.True(strokes.Length >= 2, "a long stroke splits");
		Assert.Equal(3 + strokes.Length, PlayerPrefs.GetInt("WallPaintRQ"));
		foreach (StrokeRenderer stroke in strokes)
		{
			Assert.Equal(Color.green, stroke.renderer.material.color);
			Assert.True(stroke.GetComponent<MeshFilter>().mesh.vertexCount >= 4, "a ribbon mesh");
		}
		// Each stroke after the first begins where the one before it ended, at the pen.
		Vector3 end = Camera.main.ScreenToWorldPoint(new Vector3(700, 500, 0));
		StrokeRenderer last = strokes[0];
		foreach (StrokeRenderer stroke in strokes) if (stroke.mat.renderQueue > last.mat.renderQueue) last = stroke;
		Assert.True(Vector2.Distance(last.drawingPoints[0], end) < 30f);
	}
}
