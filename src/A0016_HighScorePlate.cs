using UnityEngine;
using System.Collections;

/// <summary>
/// A0016_ high score plate.
/// </summary>
public class A0016_HighScorePlate : MonoBehaviour
{
	private const int height = 150;
	private exSpriteFont scoreFont;
	private string saveName;
	private ParticleSystem ps;
	public Camera myCamera;
	
	void Awake()
	{
		scoreFont = transform.FindChild("HighScoreText").GetComponent<exSpriteFont>();
		ps = gameObject.GetComponentInChildren<ParticleSystem>();
		// Emission stays off until a new record triggers EmitStars.
		ps.enableEmission = false;
		Reset();
		
		float x = myCamera.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x;
		float y = myCamera.ScreenToWorldPoint(new Vector3(0, Screen.height, 0)).y;
		transform.position = new Vector3(x - 200, y, transform.position.z);
	}
	
	/// <summary>
	/// Initialize the specified _saveName.
	/// </summary>
	/// <param name='_saveName'>
	/// _save name.
	/// </param>
	public void Init(string _saveName)
	{
		saveName = _saveName;
		
		// A missing key reads as empty, so it is seeded with "0".
		if (PlayerPrefs.GetString(saveName) != string.Empty)
		{
			scoreFont.text = PlayerPrefs.GetString(saveName);
		}
		else
		{
			PlayerPrefs.SetString(saveName, "0");
			Reset();
		}
	}
	
	/// <summary>
	/// Shows the plate.
	/// </summary>
	/// <param name='_delay'>
	/// _delay.
	/// </param>
	public void Show(float _delay = 0.5f)
	{
		float x = myCamera.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x;
		float y = myCamera.ScreenToWorldPoint(new Vector3(0, Screen.height, 0)).y;
		// Starts height units above the top edge, 200 units in from the right, at 100 units in
		// front of the camera. Then it drops into place.
		transform.position = new Vector3(x - 200, y + height, myCamera.transform.position.z + 100);
		iTween.MoveTo(gameObject, iTween.Hash("x", x - 200, "y", y, "delay", _delay, "time", 1.5f, "easetype", iTween.EaseType.easeOutExpo));
	}
	
	/// <summary>
	/// Hides the plate.
	/// </summary>
	/// <param name='_delay'>
	/// _delay.
	/// </param>
	public void Hide(float _delay = 0.5f)
	{
		float y = myCamera.ScreenToWorldPoint(new Vector3(0, Screen.height, 0)).y;
		iTween.MoveTo(gameObject, iTween.Hash("y", y + height, "delay", _delay, "time", 1.5f, "easetype", iTween.EaseType.easeOutExpo));
	}
	
	/// <summary>
	/// Sets the high score if the input score is higher than the current.
	/// </summary>
	/// <returns><c>true</c>, if a new highscore was set, <c>false</c> otherwise.</returns>
	/// <param name="_score">Score.</param>
	public bool TrySetHighScore(int _score)
	{
		bool return_bool = false;
		// Parses the shown text, so the text must always hold a whole number.
		if (_score > int.Parse(scoreFont.text))
		{
			PlayerPrefs.SetString(saveName, _score.ToString());
			SetScore(_score);
			return_bool = true;
		}
		return return_bool;
	}
	
	public void ShowAndStarEmit()
	{
		float y = myCamera.ScreenToWorldPoint(new Vector3(0, Screen.height, 0)).y;
		iTween.MoveTo(gameObject, iTween.Hash("y", y, "time", 1.5f, "easetype", iTween.EaseType.easeOutExpo));
		// Scaling to the current x is a no-op that only serves as a timer: after 0.5 s, EmitStars
		// runs.
		iTween.ScaleTo(gameObject, iTween.Hash("x", transform.localScale.x, "time", 0.5f, "easetype", iTween.EaseType.easeOutExpo, "OnComplete", "EmitStars"));
	}
	
	/// <summary>
	/// Tries to set a new high score.
	/// </summary>
	/// <returns><c>true</c>, if a new highscore was set, <c>false</c> otherwise.</returns>
	/// <param name="_score">Score.</param>
	public bool TrySetHighScore(string _score)
	{
		return TrySetHighScore(int.Parse(_score));
	}
	
	/// <summary>
	/// Sets the score.
	/// </summary>
	/// <param name='_score'>
	/// _score.
	/// </param>
	public void SetScore(int _score)
	{
		scoreFont.text = _score.ToString();
	}
	
	public void EmitStars()
	{
		StartCoroutine(StarEmit());
	}
	
	IEnumerator StarEmit()
	{
		AudioSource.PlayClipAtPoint(SFX.GetSFX("UnlocalizedSounds/Effects/Fanfare"), Vector3.zero);
		if (ps != null)
		{
			ps.playOnAwake = true;
			ps.enableEmission = true;
			
			// Emits for one cycle of the particle system, then stops.
			yield return new WaitForSeconds(ps.duration);
			
			ps.enableEmission = false;
		}
		else
		{
			yield return null;
		}
	}
	
	/// <summary>
	/// Increases the score.
	/// </summary>
	public void IncreaseScore(int _score = 1)
	{
		scoreFont.text = (int.Parse(scoreFont.text) + _score).ToString();
	}
	
	/// <summary>
	/// Gets the score.
	/// </summary>
	/// <returns>
	/// The score.
	/// </returns>
	public int GetScore()
	{
		return int.Parse(scoreFont.text);
	}
	
	/// <summary>
	/// Reset the score.
	/// </summary>
	public void Reset()
	{
		scoreFont.text = "0";
	}
}
