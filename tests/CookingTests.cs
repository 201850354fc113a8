/*
 * Drives the cooking scenes through host commands and checks scene objects, the recipe component
 * and the "Cooking" PlayerPrefs string. The longest test mixes, cuts, frosts and bakes, then
 * checks what was saved when the flow returns to the first scene. Another test seeds that string
 * before loading and reads cookies back through CookingParser and RecepieParser. The tests share
 * PlayerPrefs, the loaded scene and the thread's culture, and the assembly runs them one at a
 * time, so the culture test restores the culture itself.
 */
using UnityEngine;
using Xunit;

public class CookingTests
{
	[Fact]
	public void AnIngredientTiltsOnlyWhenTheDragTurnsDownAboveTheBowlsFront()
	{
		// The touch is still held when Load returns, so each touch in the loop below moves the
		// same press.
		Host.Session s = Play.Load("Cooking", "wait 2", "touch 912 584", "wait 0.2");
		// Beside the bowl and below its front: up, then down.
		foreach (int y in new[] { 140, 150, 160, 150, 140, 130 }) { s.Do("touch 812 " + y); s.Do("wait 0.1"); }
		// Held at half the pour angle, not tilted to the whole of it.
		Assert.Equal(300f, Play.Find("Milk").transform.eulerAngles.z, 0);
		s.Do("release");
	}

	[Fact]
	public void SavedCookieColoursAndSizesReadTheSameUnderADecimalComma()
	{
		System.Globalization.CultureInfo was = System.Globalization.CultureInfo.CurrentCulture;
		// sv-SE writes decimals with a comma, so the point-formatted strings below pass only if
		// the parser does not read them with the current culture.
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("sv-SE");
		// The finally restores the culture even when an assertion throws, because CurrentCulture
		// would otherwise carry into later tests on this thread.
		try
		{
			Assert.Equal(new Color(0.9f, 0.8f, 0.6f, 1f), CookingParser.GetColorOutOfThis("RGBA(0.900, 0.800, 0.600, 1.000)"));
			Assert.Equal(new Vector3(0.9f, 1f, 1f), CookingParser.GetScaleOutOfThis("(0.9, 1.0, 1.0)"));
		}
		finally { System.Globalization.CultureInfo.CurrentCulture = was; }
	}

	[Fact]
	public void MixedDoughIsCutFrostedAndBakedIntoSavedCookies()
	{
		Host.Session s = Play.Load("Cooking", "wait 2", "touch 112 584");
		// Shaking the sprinkles over the bowl: up and down, above its right side.
		for (int i = 0; i < 12; i++) { s.Do("touch 612 " + (i % 2 == 0 ? 600 : 560)); s.Do("touch 612 " + (i % 2 == 0 ? 600 : 560)); }
		s.Do("release");
		s.Do("wait 2");
		CookingRecepie recipe = Play.Find("CookingRecepie").GetComponent<CookingRecepie>();
		Assert.True(recipe.recepie.ContainsKey("Sprinkles"));
		// The a field of the Sprinkles entry must be a multiple of 70: 0, 70 and 140 pass, but 35
		// would fail.
		Assert.Equal(0f, recipe.recepie["Sprinkles"].a % 70f);
		Assert.True(Play.Find("NextStageButton").renderer.enabled);
		s.Do("click NextStageButton");
		s.Do("wait 3");
		Assert.Equal("CookingPt2", UnityHost.LoadedScene);

		s.Do("wait 1");
		s.Do("touch 662 334");
		s.Do("wait 1");
		s.Do("release");
		s.Do("touch 512 300");
		s.Do("release");
		// One held touch and one tap give two cookies.
		Assert.Equal(2, Object.FindObjectsOfType(typeof(CookingCookie)).Length);
		s.Do("wait 0.5");
		// A piece dragged from the dough becomes a whole cookie in front of the tray.
		Vector3 dough = Play.Find("Dough").transform.position;
		Play.Drag(s, dough, new Vector3(300, 50, 0));
		s.Do("wait 1");
		Transform dragged = ((CookingCookie)Object.FindObjectsOfType(typeof(CookingCookie))[2]).transform;
		// Precision 2 compares the scale rounded to two decimals, so 0.996 would pass as 1.
		Assert.Equal(1f, dragged.localScale.x, 2);
		Assert.True(dragged.position.z < Play.Find("Tray").transform.position.z, "in front of the tray");
		// The tray holds seven, tapped or dragged.
		for (int i = 0; i < 5; i++) { s.Do("touch " + (480 + i * 60) + " 220"); s.Do("release"); s.Do("wait 0.2"); }
		Play.Drag(s, dough, new Vector3(0, 50, 0));
		s.Do("wait 1");
		Assert.Equal(7, Object.FindObjectsOfType(typeof(CookingCookie)).Length);
		// An empty reply means the host accepted the click.
		Assert.Equal("", s.Do("click BakingSceneBg/Cutting/FrostingBags/Bag0"));
		s.Do("wait 0.5");
		s.Do("touch 662 334");
		s.Do("release");
		s.Do("wait 0.5");
		// A second press during the fade changes nothing.
		s.Do("click NextStageButton");
		s.Do("wait 0.5");
		s.Do("click NextStageButton");
		s.Do("wait 3");
		Assert.NotNull(Camera.main.GetComponent<CookingOven>());
		Assert.Null(GameObject.Find("FrostingBags"));
		// Polls in one-second steps for at most 150 seconds and stops as soon as the first scene
		// is back.
		for (int i = 0; i < 150 && UnityHost.LoadedScene != "Cooking"; i++) s.Do("wait 1");
		Assert.Equal("Cooking", UnityHost.LoadedScene);
		Assert.Equal(7, CookingParser.GetCookieCount());
		string saved = PlayerPrefs.GetString("Cooking");
		// One was frosted (the oven darkens the frosting too), one was not.
		Assert.Contains("<Frosting>RGBA(", saved);
		Assert.Contains("<Frosting>false</Frosting>", saved);
		Assert.Contains("<Sprinkles>Sprinkles", saved);
		Assert.Contains("<Recepie>Sprinkles=", saved);
		Assert.Empty(Play.Errors);
	}

	[Fact]
	public void TheCookieStoreGivesSavedCookiesBackWithTheirTastes()
	{
		// Setup runs before the scene loads, so the scene starts with these two saved cookies.
		Play.Load("CookingPt2", () => PlayerPrefs.SetString("Cooking",
			"<cookie><name>Cookie03</name><Nails>Nails1,</Nails><Frosting>RGBA(1.000, 0.000, 1.000, 1.000)</Frosting><back>RGBA(0.500, 0.400, 0.300, 1.000)</back><scale>(0.8, 0.8, 0.8)</scale><Recepie>Sugar=70:Chili=250:</Recepie></cookie>" +
			"<cookie><name>Cookie01</name><Frosting>false</Frosting><back>RGBA(0.900, 0.800, 0.600, 1.000)</back><scale>(1.0, 1.0, 1.0)</scale><Recepie>Salt=5:</Recepie></cookie>"), "wait 0.2");
		Assert.Equal(2, CookingParser.GetCookieCount());
		// Index 0 is Cookie03, so the order follows the saved string, not the names.
		GameObject cookie = CookingParser.GetCookie(0);
		Assert.StartsWith("Cookie03", cookie.name);
		Assert.True(cookie.transform.Find("Nails/Nails1").renderer.enabled);
		Assert.False(cookie.transform.Find("Nails/Nails0").renderer.enabled);
		Assert.True(cookie.transform.Find("Frosting").renderer.enabled);
		// RGBA(1, 0, 1, 1) in the saved string equals Color.magenta.
		Assert.Equal(Color.magenta, cookie.transform.Find("Frosting").GetComponent<exSprite>().color);
		Assert.Equal(0.8f, cookie.transform.localScale.x, 3);
		Consumable tastes = RecepieParser.RetrieveValuesFromRecepie(CookingParser.GetRecepie(0));
		Assert.Equal(ConsumableType.Cookie, tastes.type);
		// The recipe "Sugar=70:Chili=250:" must taste sweet, and spicier than it is sweet.
		Assert.True(tastes.sweet > 0 && tastes.spicy > tastes.sweet);
		CookingParser.RemoveCookie(cookie.GetComponent<CookieData>()._data);
		Assert.Equal(1, CookingParser.GetCookieCount());
		// After the removal the remaining cookie moves down to index 0.
		Assert.StartsWith("Cookie01", CookingParser.GetCookie(0).name);
	}
}
