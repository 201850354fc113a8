/*
 * Walks the Birthday scene through its mode buttons: choosing a toy, a paper and its colour, then
 * a bow and its colour. It also unwraps by going back to the paper while the present is still
 * being wrapped. Finally it drops a bow on the present and gives the present away, checking
 * sprites, materials, parents, sound and animation along the way.
 */
using UnityEngine;
using Xunit;

public class BirthdayTests
{
	[Fact]
	public void ThePresentShowsTheChosenToyPaperColourAndBowsAndIsGivenAway()
	{
		Host.Session s = Play.Load("Birthday", "wait 1", "click Menu/ModeButtons/Button1", "wait 0.3", "click _Presents/Present4", "wait 0.5");
		Bday_Present present = Play.Find("BirthdayPresent").GetComponent<Bday_Present>();
		Assert.Equal("Present4", present.toySprite.SpriteName);
		Assert.Equal(2, present.presentIndex);
		s.Do("click Menu/ModeButtons/Button2");
		s.Do("wait 0.3");
		s.Do("click _WrappingPapers/Sample2");
		s.Do("click _ColorPicker/Swatch1");
		Material paper = present.papers[0].renderer.sharedMaterial;
		Assert.Equal("Paper2", paper.mainTexture.name);
		Assert.Equal(Color.green, paper.GetColor("_Color1"));
		// Same, not Equal: the wrapped present must use the very material instance the paper
		// shows, so a later colour change reaches both.
		Assert.Same(paper, present.wrappedPresents[2].renderer.sharedMaterial);
		// Back to the paper while the present is still being wrapped: it unwraps.
		s.Do("click Menu/ModeButtons/Button3");
		s.Do("click Menu/ModeButtons/Button2");
		s.Do("wait 0.5");
		Assert.False(present.wrappedPresents[2].activeSelf);
		Assert.True(present.papers[0].activeSelf);
		s.Do("click Menu/ModeButtons/Button3");
		s.Do("wait 0.5");
		s.Do("click _Bows/Bow0");
		s.Do("click _ColorPicker/Swatch2");
		Assert.Equal(Color.blue, Play.Find("_Bows/Bow0").GetComponent<exSprite>().color);
		Assert.Equal("PippiIcon1", Play.Find("Menu/ModeButtons/Button4").GetComponent<exSprite>().SpriteName);
		s.Do("drag _Bows/Bow1 BirthdayPresent/PresentWrapped3");
		s.Do("wait 1");
		// Dropping a bow on the wrapped present reparents the bow under the present, and only then
		// does the fourth button's icon move on to PippiIcon2.
		Assert.Equal(present.transform, Play.Find("BirthdayPresent/Bow1").transform.parent);
		Assert.Equal("PippiIcon2", Play.Find("Menu/ModeButtons/Button4").GetComponent<exSprite>().SpriteName);
		s.Do("click Menu/ModeButtons/Button4");
		s.Do("wait 1");
		s.Do("click BirthdayPresent/PresentWrapped3");
		s.Do("wait 2.1");
		Assert.True(present.toySprite.renderer.enabled);
		Assert.Equal("012_02_1", Play.Find("Characters/Pippi").audio.clip.name);
		Assert.True(Play.Find("Characters/Pippi/Body").animation.IsPlaying("HappyJump"));
	}
}
