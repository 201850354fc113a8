/*
 * Plays the present hunt through session commands: it loads ChristmasTree, goes to Room2_stairs
 * and back, and checks that five presents exist. It then visits each room and taps every visible
 * present at its screen position. Each tap must play the rustle and leave an unwrapped clone. At
 * the end no present may be left.
 */
using UnityEngine;
using Xunit;

public class PresentHuntTests
{
	[Fact]
	public void FivePresentsHideInTheRoomsAndEachClickFindsOne()
	{
		Host.Session s = Play.Load("ChristmasTree", "wait 0.5", "load Room2_stairs", "wait 0.5", "load ChristmasTree", "wait 0.5");
		Assert.Equal(5, Object.FindObjectsOfType(typeof(ChristmasPresent)).Length);
		foreach (string room in new[] { "Room2_stairs", "Room3_Kitchen", "Room4_Dining", "Room6_Sleeping", "Room7_Attic1", "Room8_Attic2" })
		{
			s.Do("load " + room);
			s.Do("wait 1");
			// Only presents whose renderer is enabled are tapped, and each of those must name the
			// current room as its location.
			foreach (ChristmasPresent present in Object.FindObjectsOfType(typeof(ChristmasPresent)))
				if (present.renderer.enabled)
				{
					Assert.Equal(room, present.location);
					Vector3 p = Camera.main.WorldToScreenPoint(present.collider.bounds.center);
					s.Do("touch " + p.x + " " + p.y);
					s.Do("release");
					s.Do("wait 1");
					Assert.Equal("PaperRustle", Play.Find("PresentHunt").audio.clip.name);
					Assert.NotNull(GameObject.Find("UnwrappedPresent(Clone)"));
					// The three-second wait comes before the next present is tapped.
					s.Do("wait 3");
				}
		}
		Assert.Empty(Object.FindObjectsOfType(typeof(ChristmasPresent)));
	}
}
