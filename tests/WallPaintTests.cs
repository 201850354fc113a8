/*
 * Paints on the wall reached from Room2_stairs with the saved wall paint state at 1. The test
 * checks that a long green stroke splits into several pieces and that strokes keep their crayon
 * colour. It checks that every stroke mesh has at least four vertices and stays below y 300, and
 * that a press on the drag bar draws nothing. The checks are repeated after leaving and returning,
 * and a final stroke must get a render queue no other stroke has.
 */
using UnityEngine;
using Xunit;

public class WallPaintTests
{
	/// <summary>
	/// FindObjectsOfType returns Object, so each entry is cast to StrokeRenderer.
	/// </summary>
	static StrokeRenderer[] Strokes() { return System.Array.ConvertAll(Object.FindObjectsOfType(typeof(StrokeRenderer)), o => (StrokeRenderer)o); }

	[Fact]
	public void StrokesKeepTheirCrayonsColoursAndComeBackAfterLeaving()
	{
		Host.Session s = Play.Load("Room2_stairs", () => PlayerPrefs.SetInt("VV_WallPaint_state", 1), "wait 1", "click GameTriggerWallPaint", "wait 5", "click WallPaintCrayonButtonBox/CrayonButton2", "wait 0.5");
		Assert.Equal(Color.green, Camera.main.GetComponent<StrokeRendererMain>().currentColor);
		s.Do("drag Canvas 700 500");
		s.Do("wait 0.2");
		int green = Strokes().Length;
		Assert.True(green >= 3, "a long stroke splits");
		// The saved WallPaintRQ counter reads 3 more than the number of green pieces.
		Assert.Equal(3 + green, PlayerPrefs.GetInt("WallPaintRQ"));
		s.Do("click WallPaintCrayonButtonBox/CrayonButton5");
		s.Do("wait 0.5");
		s.Do("touch 300 300");
		s.Do("release");
		// A press on the drag bar draws nothing; the next stroke starts anew.
		s.Do("touch 700 744");
		s.Do("release 700 744");
		s.Do("touch 300 200");
		s.Do("touch 340 220");
		s.Do("release");
		s.Do("wait 0.2");
		// The second pass runs on strokes loaded after leaving and coming back, and expects the
		// same count and colours.
		for (int pass = 0; pass < 2; pass++)
		{
			StrokeRenderer[] strokes = Strokes();
			Assert.Equal(green + 3, strokes.Length);
			foreach (StrokeRenderer stroke in strokes)
			{
				Color c = stroke.renderer.material.color;
				Assert.True(c == Color.green || c == Color.magenta || c == Color.white, stroke.name + " " + c);
				Assert.True(stroke.GetComponent<MeshFilter>().mesh.vertexCount >= 4, "a ribbon mesh or a dot");
				Assert.True(System.Array.TrueForAll(stroke.GetComponent<MeshFilter>().mesh.vertices, v => v.y < 300), stroke.name + " reaches the bar");
			}
			Assert.Equal(green, System.Array.FindAll(strokes, st => st.renderer.material.color == Color.green).Length);
			// This name uses 3 plus the green count plus 1. With three green pieces it is
			// line7Screen0, and that stroke must be magenta.
			Assert.Equal(Color.magenta, GameObject.Find("line" + (3 + green + 1) + "Screen0").renderer.material.color);
			s.Do("click GameBackButton");
			s.Do("wait 4");
			Assert.Equal("Room2_stairs", Application.loadedLevelName);
			s.Do("click GameTriggerWallPaint");
			s.Do("wait 5");
		}
		// A stroke drawn after the loaded ones draws over each of them, the dot too.
		s.Do("touch 300 200");
		s.Do("touch 340 220");
		s.Do("release");
		s.Do("wait 0.2");
		System.Collections.Generic.List<int> queues = new System.Collections.Generic.List<int>();
		foreach (StrokeRenderer stroke in Strokes()) queues.Add(stroke.renderer.material.renderQueue);
		// The counts match only if no two strokes share a render queue.
		Assert.Equal(queues.Count, new System.Collections.Generic.HashSet<int>(queues).Count);
		Assert.Empty(Play.Errors);
	}
}
