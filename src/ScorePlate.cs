/*
 * Score display that slides into the top-right corner and owns a child multiplier badge. Awake
 * finds the "ScoreText" font and the "MultiplierBg" badge, sets the score to zero and slides the
 * plate in. Multiplier calls are passed to the badge. The score exists only as text and is parsed
 * on every increase or read.
 */
using UnityEngine;

public class ScorePlate : MonoBehaviour {

	exSpriteFont scoreFont;
	ScoreMultiplierPlate scoreMultiplierPlate;

	public ScorePlate()
	{

	}

	void Awake()
	{
		scoreFont = transform.FindChild("ScoreText").GetComponent<exSpriteFont>();
		scoreMultiplierPlate = transform.FindChild("MultiplierBg").GetComponent<ScoreMultiplierPlate>();

		Reset();
		Show();
		
	}
	
	public void Show()
	{
		float EastPoint = General.GetScrEastPoint();
		float NorthPoint = General.GetScrNorthPoint();

		// Starts 300 units right of and 150 units above the corner, then after a half-second delay
		// eases into the corner.
		transform.position = new Vector3(EastPoint + 300, NorthPoint + 150, transform.position.z);

		iTween.MoveTo(gameObject
		              , iTween.Hash("x", EastPoint, "y", NorthPoint
		              , "delay", 0.5f
		              , "time", 1.5f
		              , "easetype", iTween.EaseType.easeOutExpo));
	}

	public void SetScore(int _score)
	{		
		scoreFont.text = _score.ToString();
	}
	
	public void IncreaseScore(int _score = 1)
	{
		// For example, "12" with the default step of 1 becomes "13".
		scoreFont.text = (int.Parse(scoreFont.text) + _score).ToString();
	}
	
	public int GetScore()
	{
		return int.Parse(scoreFont.text);
	}

	public void SetMultiplier(int _multiplier)
	{
		scoreMultiplierPlate.SetMultiplier(_multiplier);
	}
	
	public void IncreaseMultiplier(int _multiplier = 1)
	{
		scoreMultiplierPlate.IncreaseMultiplier(_multiplier);
	}

	public int GetMultiplier()
	{
		return scoreMultiplierPlate.GetMultiplier();
	}
	
	public void ResetMultiplier()
	{
		scoreMultiplierPlate.Reset();
	}

	public void Reset()
	{
		scoreFont.text = "0";
	}
}
