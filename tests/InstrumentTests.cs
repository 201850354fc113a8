/*
 * Holding a key blows a bubble tinted for that key while Pippi's head changes. Releasing makes the
 * bubble clickable, and clicking pops it with that key's note; a key held three seconds ends with
 * the bubble gone after the release and the next note played.
 */
using UnityEngine;
using Xunit;

public class InstrumentTests
{
	[Fact]
	public void AHeldKeyBlowsABubbleOfItsColourThatFliesAndPopsWithANote()
	{
		Host.Session s = Play.Load("Instrument", "wait 2", "touch 212 104", "wait 1");
		GameObject bubble = Play.Find("BubbleContainer(Clone)/Bubble");
		Assert.Equal(new Color(1f, 0.5f, 0.5f, 1f), bubble.renderer.material.color);
		Assert.Equal("PippiHead2", Play.Find("pippiHead").GetComponent<exSprite>().SpriteName);
		// The collider stays off while the key is held, so the bubble cannot be popped until
		// release.
		Assert.False(bubble.collider.enabled);
		s.Do("release");
		s.Do("wait 0.2");
		Assert.True(bubble.collider.enabled);
		Assert.Equal("PippiHead1", Play.Find("pippiHead").GetComponent<exSprite>().SpriteName);
		s.Do("click BubbleContainer(Clone)/Bubble");
		s.Do("wait 0.3");
		Assert.Null(GameObject.Find("BubbleContainer(Clone)"));
		Assert.Equal("Note0", Play.Find("Main Camera").audio.clip.name);

		s.Do("touch 362 104");
		s.Do("wait 3");
		s.Do("release");
		s.Do("wait 0.2");
		Assert.Null(GameObject.Find("BubbleContainer(Clone)"));
		Assert.Equal("Note1", Play.Find("Main Camera").audio.clip.name);
	}
}
