/*
 * Serialises baked cookies into one PlayerPrefs string under the key Cooking and rebuilds them
 * from it. Each cookie becomes a <cookie>...</cookie> record with its prefab name, enabled
 * ingredient child names per group, frosting and back colours, scale and recipe alphas, appended
 * in save order. GetCookie and GetRecepie pick a record by zero-based position and GetCookieCount
 * counts them. RemoveCookie cuts a record out by its exact text, which GetCookie keeps on the
 * instance's CookieData. Reading takes each tag's first occurrence via IndexOf and Substring.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class CookingParser {
	public CookingParser() {
	}
	
	public static void SaveCookieToMasterString(GameObject cookie, Dictionary<string, Color> recepie) {
		// Removing the (Clone) suffix leaves the prefab name that GetCookie later loads from
		// Resources/Cooking/Shapes.
		string name = cookie.name.Replace("(Clone)", string.Empty);
		Transform trLegs = cookie.transform.FindChild("Froglegs");
		Transform trFlowers = cookie.transform.FindChild("Flowers");
		Transform trGunpowder = cookie.transform.FindChild("Gunpowder");
		Transform trNails = cookie.transform.FindChild("Nails");
		Transform trSprinkles = cookie.transform.FindChild("Sprinkles");
		Transform trFruit = cookie.transform.FindChild("Fruit");
		Transform trRaisins = cookie.transform.FindChild("Raisins");
		Transform trAlmonds = cookie.transform.FindChild("Almonds");
		GameObject trFrosting = cookie.transform.FindChild("Frosting").gameObject;
		Color backColor = cookie.transform.FindChild("back").gameObject.GetComponent<exSprite>().color;
		Color frostingColor = trFrosting.gameObject.GetComponent<exSprite>().color;
		
		string s = "<cookie>";
		
		s += "<name>" + name + "</name>";
		
		string ChildsAsString = "";
		
		// A group tag is written only when at least one of its children renders, so absent tags
		// mean no visible ingredient of that kind.
		ChildsAsString = GetAllEnabledChildsInThis(trLegs);
		
		if (!ChildsAsString.Equals(string.Empty))
			s += "<Froglegs>" + ChildsAsString + "</Froglegs>";
		
		ChildsAsString = GetAllEnabledChildsInThis(trFlowers);
		
		if (!ChildsAsString.Equals(string.Empty))
			s += "<Flowers>" + ChildsAsString + "</Flowers>";
		
		ChildsAsString = GetAllEnabledChildsInThis(trGunpowder);
		
		if (!ChildsAsString.Equals(string.Empty))
			s += "<Gunpowder>" + ChildsAsString + "</Gunpowder>";
		
		ChildsAsString = GetAllEnabledChildsInThis(trNails);
		
		if (!ChildsAsString.Equals(string.Empty))
			s += "<Nails>" + ChildsAsString + "</Nails>";
		
		ChildsAsString = GetAllEnabledChildsInThis(trSprinkles);
		
		if (!ChildsAsString.Equals(string.Empty))
			s += "<Sprinkles>" + ChildsAsString + "</Sprinkles>";
		
		ChildsAsString = GetAllEnabledChildsInThis(trFruit);
		
		if (!ChildsAsString.Equals(string.Empty))
			s += "<Fruit>" + ChildsAsString + "</Fruit>";
		
		ChildsAsString = GetAllEnabledChildsInThis(trRaisins);
		
		if (!ChildsAsString.Equals(string.Empty))
			s += "<Raisins>" + ChildsAsString + "</Raisins>";
		
		ChildsAsString = GetAllEnabledChildsInThis(trAlmonds);
		
		if (!ChildsAsString.Equals(string.Empty))
			s += "<Almonds>" + ChildsAsString + "</Almonds>";
		
		// A hidden frosting is stored as the word false, which SetColor turns back into a disabled
		// renderer.
		if (trFrosting.renderer.enabled)
			s += "<Frosting>" + frostingColor + "</Frosting>";
		else
			s += "<Frosting>" + "false" + "</Frosting>";
		
		// Colours are stored in Color.ToString form, like RGBA(0.500, 0.300, 0.100, 1.000), which
		// GetColorOutOfThis parses back.
		s += "<back>" + backColor + "</back>";
		
		s += "<scale>" + cookie.transform.localScale + "</scale>";
		
		s += "<Recepie>";
		foreach (KeyValuePair<string, Color> k in recepie)
			s += k.Key + "=" + k.Value.a + ":";
		s += "</Recepie>";
		
		s += "</cookie>";
		
		string str = string.Empty;
		
		//Save everything to PlayerPrefs...
		
		str += PlayerPrefs.GetString("Cooking");

		str += s;

		PlayerPrefs.SetString("Cooking", str);
	}
	
	/// <summary>
	/// Returns names of children whose renderer is enabled, each followed by a comma, e.g. a,b,; a
	/// null group yields an empty string.
	/// </summary>
	public static string GetAllEnabledChildsInThis(Transform t) {
		string s = string.Empty;
		
		if (t != null)
		{
			for (int i = 0; i < t.GetChildCount(); i++)
			{
				GameObject go = t.GetChild(i).gameObject;
				
				if (go.renderer.enabled)
				{
					s += go.name + ",";
				}
			}
		}
		
		return s;
	}
	
	public static string GetName(string cookieStr) {
		int i = cookieStr.IndexOf("<name>") + "<name>".Length;
		int j = cookieStr.IndexOf("</name>") - i;
		
		return cookieStr.Substring(i,j);
	}
	
	public static List<string> GetChildsFromProperty(string cookieStr, string property) {
		List<string> strs = new List<string>();
		
		int i = cookieStr.IndexOf("<" + property + ">") + ("<" + property + ">").Length;
		int j = cookieStr.IndexOf("</" + property + ">") - i;
		// The trailing comma leaves a last empty entry: a,b, splits into a, b and an empty string.
		string[] entries = cookieStr.Substring(i,j).Split(new string[] {","}, StringSplitOptions.None);
		for (int k = 0; k < entries.Length; k++)
			strs.Add(entries[k]);
		
		return strs;
	}
	
	public static string PropertyString(string cookieStr, string property) {
		string str = string.Empty;
		int i = cookieStr.IndexOf("<" + property + ">") + ("<" + property + ">").Length;
		int j = cookieStr.IndexOf("</" + property + ">") - i;

		if (cookieStr.Substring(i,j) != null)
			str = cookieStr.Substring(i,j);

		return str;
	}
	
	/// <summary>
	/// Each child of the group is enabled only if the record has the group tag and the tag's text
	/// contains the child's name as a substring; otherwise it is hidden.
	/// </summary>
	public static void SetIngredient(string ingridient, string cookieStr, GameObject cookie) {
		if (cookie.transform.FindChild(ingridient) != null) {
			for (int i = 0; i < cookie.transform.FindChild(ingridient).GetChildCount(); i++) {
				if (cookieStr.Contains("<" + ingridient + ">")) {
					if (PropertyString(cookieStr, ingridient).Contains(cookie.transform.FindChild(ingridient).GetChild(i).gameObject.name)) {
						cookie.transform.FindChild(ingridient).GetChild(i).gameObject.renderer.enabled = true;
					}
					
					else
						cookie.transform.FindChild(ingridient).GetChild(i).gameObject.renderer.enabled = false;
				}
				
				else
					cookie.transform.FindChild(ingridient).GetChild(i).gameObject.renderer.enabled = false;
			}
		}
	}
	
	/// <summary>
	/// Any value containing false hides the renderer; anything else is parsed as an RGBA colour.
	/// </summary>
	public static void SetColor(string property, string cookieStr, GameObject cookie) {
		string s = PropertyString(cookieStr, property);

		if (s.Contains("false"))
			cookie.transform.FindChild(property).gameObject.renderer.enabled = false;
		else 
			cookie.transform.FindChild(property).gameObject.GetComponent<exSprite>().color = GetColorOutOfThis("" + s);
	}
	
	/// <summary>
	/// Example: RGBA(1.000, 0.500, 0.000, 1.000) becomes 1.000, 0.500, 0.000 and 1.000 after
	/// stripping and splitting; invariant culture parsing expects dot decimals and accepts the
	/// leading spaces.
	/// </summary>
	public static Color GetColorOutOfThis(string strC) {
		Color c = new Color(0f,0f,0f,0f);
		strC = strC.Replace("RGBA(", string.Empty);
		strC = strC.Replace(")", string.Empty);
		string[] parts = strC.Split(new string[] { "," }, StringSplitOptions.None);
		c.r = float.Parse(parts[0], CultureInfo.InvariantCulture);
		c.g = float.Parse(parts[1], CultureInfo.InvariantCulture);
		c.b = float.Parse(parts[2], CultureInfo.InvariantCulture);
		c.a = float.Parse(parts[3], CultureInfo.InvariantCulture);
		return c;
	}
	
	public static Vector3 GetScaleOutOfThis(string strV) {
		Vector3 v = new Vector3(0f,0f,0f);
		strV = strV.Replace("(", string.Empty);
		strV = strV.Replace(")", string.Empty);
		string[] parts = strV.Split(new string[] { "," }, StringSplitOptions.None);
		v.x = float.Parse(parts[0], CultureInfo.InvariantCulture);
		v.y = float.Parse(parts[1], CultureInfo.InvariantCulture);
		v.z = float.Parse(parts[2], CultureInfo.InvariantCulture);
		return v;
	}
	
	public static string GetRecepieProperty(string cookieStr, string property) {
		return PropertyString(cookieStr, property);
	}
	
	public static void SetScale(string property, string cookieStr, GameObject cookie) {
		string s = PropertyString(cookieStr, property);

		// An empty scale tag leaves the prefab's own scale.
		if (string.Empty.Equals(s))
		  return;

		cookie.transform.localScale = GetScaleOutOfThis("" + s);
	}
	
	public static GameObject GetCookie(int index) {
		string cookieStr = PlayerPrefs.GetString("Cooking");
		// Splitting on <cookie> yields text before the first marker as piece 0, so record index n
		// is piece n+1; each piece still ends with </cookie>.
		string cookieDeterminated = cookieStr.Split(new string[] { "<cookie>" }, StringSplitOptions.None)[index+1];
		
		
		GameObject go = UnityEngine.Object.Instantiate(Resources.Load("Cooking/Shapes/" + GetName(cookieDeterminated)) as GameObject) as GameObject;
		
		
		//Set ingridients
		SetIngredient("Froglegs", cookieDeterminated, go);
		SetIngredient("Gunpowder", cookieDeterminated, go);
		SetIngredient("Nails", cookieDeterminated, go);
		SetIngredient("Flowers", cookieDeterminated, go);
		SetIngredient("Sprinkles", cookieDeterminated, go);
		SetIngredient("Fruit", cookieDeterminated, go);
		SetIngredient("Raisins", cookieDeterminated, go);
		SetIngredient("Almonds", cookieDeterminated, go);
		
		//Set colors
		SetColor("Frosting", cookieDeterminated, go);
		SetColor("back", cookieDeterminated, go);
		
		//Set scalet
		SetScale("scale", cookieDeterminated, go);
		
		var cd = go.AddComponent<CookieData>();
		// Re-adding the split-off marker makes _data match the stored record exactly, so
		// RemoveCookie can find it.
		cd._data = "<cookie>" + cookieDeterminated;
		
		return go;
	}
	
	public static string GetRecepie(int index) {
		string cookieStr = PlayerPrefs.GetString("Cooking");
		string cookieDeterminated = cookieStr.Split(new string[] { "<cookie>" }, StringSplitOptions.None)[index+1];
		
		return GetRecepieProperty(cookieDeterminated, "Recepie");
	}
	
	/// <summary>
	/// Cuts out the first occurrence of cookieStr. Example: stored length 100, record of length 30
	/// at 20 keeps characters 0-19 and the 50 characters from 50 on.
	/// </summary>
	public static void RemoveCookie(string cookieStr) {
		string s = PlayerPrefs.GetString("Cooking");
		int i = cookieStr.Length;
		int where = s.IndexOf(cookieStr);
		int e = where+i;
		
		string first = s.Substring(0, where);
		string last = s.Substring(e, s.Length-i-first.Length);
		
		PlayerPrefs.SetString("Cooking", first + last);
	}
	
	//Count cookies
	public static int GetCookieCount() {
		string cookieStr = PlayerPrefs.GetString("Cooking");
		
		if (cookieStr.Contains("<cookie>"))
		{
			string[] pieces = cookieStr.Split(new string[] { "<cookie>" }, StringSplitOptions.None);
			// Every record adds one marker, so pieces minus the leading piece is the record count.
			return pieces.Length - 1;
		}
		return 0;
	}
}
