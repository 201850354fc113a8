using UnityEngine;
using Xunit;

public class WallPaintTests
{
	[Fact]
	public void AChosenCrayonDrawsRibbonStrokesInItsColour()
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
	}
}
