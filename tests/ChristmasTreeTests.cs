using UnityEngine;
using Xunit;

public class ChristmasTreeTests
{
	[Fact]
	public void DecorationsDroppedOnTheTreeStayAreSavedAndComeBackElsewhereTheyGoBack()
	{
		// Off the iPhone the tree is saved in the data folder.
		Application.platform = RuntimePlatform.WindowsEditor;
		try { DecorateSaveAndShow(); } finally { Application.platform = RuntimePlatform.IPhonePlayer; }
	}

	static void DecorateSaveAndShow()
	{
		Host.Session s = Play.Load("ChristmasTree", "wait 1");
		Transform tree = Play.Find("ChristmasTree").transform;
		for (int i = 0; i < 8; i++)
		{
			s.Do("drag BallBox " + (450 + i * 15) + " " + (300 + i * 20));
			s.Do("wait 0.1");
		}
		Assert.Equal(8, tree.childCount);
		Assert.Equal(0, PlayerPrefs.GetInt("DecoratedTree"));
		s.Do("drag CandleBox 512 384");
		Assert.Equal(1, PlayerPrefs.GetInt("DecoratedTree"));
		s.Do("drag GlitterBox 900 600");
		s.Do("wait 1");
		Assert.Equal(9, tree.childCount);
		Assert.Null(GameObject.Find("Glitter(Clone)"));
		s.Do("drag Top1 512 600");
		Assert.Equal(10, tree.childCount);
		// A decoration picked from a box after one was moved sits nearer than the moved one.
		s.Do("drag BallBox 560 420");
		Assert.Equal(11, tree.childCount);
		Assert.True(tree.GetChild(10).position.z < Play.Find("ChristmasTree/Top1").transform.position.z);
		s.Do("click GameBackButton");
		s.Do("wait 2");
		Assert.True(System.IO.File.Exists(Application.dataPath + "/decorations_savefile.xml"));
		s.Do("load ChristmasTree");
		s.Do("wait 0.5");
		Assert.Equal(11, Play.Find("ChristmasTree").transform.childCount);
		Assert.Null(GameObject.Find("/Top1"));
		Assert.NotNull(GameObject.Find("ChristmasTree/Top1"));
		// On a Christmas day the living room shows the saved tree.
		Play.Day(System.DayOfWeek.Monday);
		s.Do("load Room4_Dining");
		s.Do("wait 0.5");
		Transform shown = Play.Find("ChristmasTree(Clone)").transform;
		Assert.Equal(new Vector3(264, 117, 485), shown.position);
		Assert.Equal(11, shown.childCount);
		// The living room has no box of tops; the restored top still takes its name.
		Assert.NotNull(GameObject.Find("ChristmasTree(Clone)/Top1"));
		Assert.Empty(Play.Errors);
	}
}
