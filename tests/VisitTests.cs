/*
 * Loads Visit at saved level 2 and clicks the door shut. It checks that the intro has ended, the
 * door is open and three visitors have come in, Polis1 and Prus among them. The count must still
 * be three two seconds later. A tilt of -1 on x empties the spawner, raises the saved level to 3
 * and shows the closed door again.
 */
using UnityEngine;
using Xunit;

public class VisitTests
{
	[Fact]
	public void TheDoorLetsTheLevelsVisitorsInAndTiltingThemOutRaisesTheLevel()
	{
		Host.Session s = Play.Load("Visit", () => PlayerPrefs.SetInt("Visit", 2), "wait 2", "click BangingDoor/CloseDoor", "wait 3");
		Assert.False(Camera.main.GetComponent<VisitMain>().intro);
		Assert.False(Play.Find("BangingDoor/CloseDoor").renderer.enabled);
		VisitRiggidBodySpawner spawner = Play.Find("RiggidBodySpawner").GetComponent<VisitRiggidBodySpawner>();
		Assert.Equal(3, spawner.liveObjects.Count);
		Assert.NotNull(GameObject.Find("Polis1"));
		Assert.NotNull(GameObject.Find("Prus"));
		s.Do("wait 2");
		Assert.Equal(3, spawner.liveObjects.Count);
		s.Do("tilt -1 0 0");
		s.Do("wait 4");
		Assert.Empty(spawner.liveObjects);
		Assert.Equal(3, PlayerPrefs.GetInt("Visit"));
		Assert.True(Play.Find("BangingDoor/CloseDoor").renderer.enabled);
	}
}
