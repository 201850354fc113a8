/*
 * Rounds a float, or each Vector3 axis, to a number of decimals: 2.346 with 2 scales to 234.6,
 * rounds to 235 and gives 2.35.
 */
using UnityEngine;

public static class MATH {

	public static float RoundToDecimals(float value, int decimals) {
		float scale = Mathf.Pow(10f, decimals);
		return Mathf.Round(value * scale) / scale;
	}

	public static Vector3 RoundToDecimals(Vector3 value, int decimals) {
		return new Vector3(RoundToDecimals(value.x, decimals), RoundToDecimals(value.y, decimals), RoundToDecimals(value.z, decimals));
	}
}
