using UnityEngine;
using Xunit;

public class JamTests
{
	[Fact]
	public void TimelineWaitsBelowItsPlaceByItsHeightAnd250()
	{
		Play.Load("Jam");
		Assert.Equal(-300f - (60f + 250f), Play.Find("TimeLineComponent").transform.position.y, 3);
	}
}
