/*
 * Finds Pippi's mouth animation and the child TextMesh that shows the high score, colours that
 * text black, and starts a coroutine that waits one fixed update.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// A0016_ highscore.
/// </summary>
public class A0016_Highscore : MonoBehaviour 
{
	private TextMesh highscoreDisplay;
	private int totalScore;
	private A0016_MouthAnim mouth;
	
	/// <summary>
	/// Use this for initialization.
	/// </summary>
	void Start () 
	{
		mouth = GameObject.Find("Pippi_Pivot/Pippi_Body/Body_Pivot/Head_Pivot/Pippi_Head/Pippi_1_Mouth").GetComponent<A0016_MouthAnim>();
		highscoreDisplay = transform.FindChild("HighScore_Display").GetComponent<TextMesh>();
		highscoreDisplay.renderer.material.color = Color.black;
		// Started by name, so this string must match the coroutine's method name.
		StartCoroutine("GetHighScore");
	}
	
	public void SaveHighScore(int score)
	{
	}
	 
	public void LoadHighScore()
	{
	}
	
	public void DisplayHighscore()
	{
	}
	
	IEnumerator GetHighScore()
	{
		yield return new WaitForFixedUpdate();
	}
}
