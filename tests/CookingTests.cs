using UnityEngine;
using Xunit;

public class CookingTests
{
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
		Assert.Equal(2, Object.FindObjectsOfType(typeof(CookingCookie)).Length);
		s.Do("wait 0.5");
		s.Do("click Cutting/FrostingBags/Bag0");
		s.Do("wait 0.5");
		s.Do("touch 662 334");
		s.Do("release");
		s.Do("wait 0.5");
		s.Do("click NextStageButton");
		s.Do("wait 3");
		Assert.NotNull(Camera.main.GetComponent<CookingOven>());
		for (int i = 0; i < 150 && UnityHost.LoadedScene != "Cooking"; i++) s.Do("wait 1");
		Assert.Equal("Cooking", UnityHost.LoadedScene);
		Assert.Equal(2, CookingParser.GetCookieCount());
		string saved = PlayerPrefs.GetString("Cooking");
		// One was frosted (the oven darkens the frosting too), one was not.
		Assert.Contains("<Frosting>RGBA(", saved);
		Assert.Contains("<Frosting>false</Frosting>", saved);
		Assert.Contains("<Sprinkles>Sprinkles", saved);
		Assert.Contains("<Recepie>Sprinkles=", saved);
	}
}
