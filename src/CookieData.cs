using UnityEngine;

/// <summary>
/// A saved cookie's record from PlayerPrefs "Cooking", kept on the cookie made from it.
/// </summary>
public class CookieData : MonoBehaviour {
	public string _data;
}
