// Stands in for the outside Bezier helper that StrokeRenderer uses, written from that caller: it thins the
// pen's points, fits a smooth cubic curve through them, and gives the curve's points back from the pen's
// latest end to its first, so that a stroke continued from the first five joins at the pen.
using System.Collections.Generic;
using UnityEngine;

public class BezierPath
{
	List<Vector3> controlPoints = new List<Vector3>();
	float maxSqrStep = 7f;

	// Keeps the points at least sqrt(minSqrDistance) apart; maxSqrDistance bounds a drawn step, scale
	// sets how far the control points reach along the curve's tangents.
	public void SamplePoints(List<Vector3> source, float minSqrDistance, float maxSqrDistance, float scale)
	{
		controlPoints.Clear();
		maxSqrStep = maxSqrDistance;
		List<Vector3> kept = new List<Vector3>();
		foreach (Vector3 p in source)
			if (kept.Count == 0 || (p - kept[kept.Count - 1]).sqrMagnitude >= minSqrDistance) kept.Add(p);
		if (kept.Count < 2) return;
		for (int i = 0; i < kept.Count - 1; i++)
		{
			Vector3 p0 = kept[i], p1 = kept[i + 1];
			Vector3 t0 = (kept[i + 1] - kept[i > 0 ? i - 1 : i]) * scale;
			Vector3 t1 = (kept[i + 2 < kept.Count ? i + 2 : i + 1] - kept[i]) * scale;
			if (i == 0) controlPoints.Add(p0);
			controlPoints.Add(p0 + t0);
			controlPoints.Add(p1 - t1);
			controlPoints.Add(p1);
		}
	}

	public List<Vector3> GetDrawingPoints2()
	{
		List<Vector3> drawn = new List<Vector3>();
		for (int s = (controlPoints.Count - 1) / 3 - 1; s >= 0; s--)
		{
			Vector3 a = controlPoints[s * 3], b = controlPoints[s * 3 + 1], c = controlPoints[s * 3 + 2], d = controlPoints[s * 3 + 3];
			int steps = Mathf.Max(1, Mathf.CeilToInt((d - a).magnitude / Mathf.Sqrt(maxSqrStep)));
			for (int k = steps; k > 0 || (s == 0 && k == 0); k--)
			{
				float t = (float)k / steps, u = 1f - t;
				drawn.Add(a * (u * u * u) + b * (3f * u * u * t) + c * (3f * u * t * t) + d * (t * t * t));
			}
		}
		return drawn;
	}
}
