/*
 * Shows a best score as sprite-font text and keeps it in PlayerPrefs as a string under the key
 * given to Init. Awake finds the text and the particle system, sets the text to zero and parks the
 * plate above the top screen edge. Show and Hide slide the plate between that spot and the top
 * edge. The displayed text is the working value: TrySetHighScore, IncreaseScore and GetScore all
 * parse it as an int, so Init should run before scores are compared.
 */
using UnityEngine;
using System.Collections;

public class HighScorePlate : MonoBehaviour {

	/// <summary>
	/// Distance in world units that the plate sits above the top screen edge while hidden.
	/// </summary>
	const int height = 150;

	exSpriteFont scoreFont;
	ParticleSystem ps;
	string saveName;

	public HighScorePlate()
	{
		
	}

	void Awake()
	{
		scoreFont = transform.FindChild("HighScoreText").GetComponent<exSpriteFont>();
		
		ps = gameObject.GetComponentInChildren<ParticleSystem>();
		// Emission stays off until StarEmit turns it on.
		ps.enableEmission = false;

		Reset();

		// Starts hidden, 200 units left of the east edge and height units above the north edge.
		transform.position = new Vector3(General.GetScrEastPoint() - 200, General.GetScrNorthPoint() +height, transform.position.z);
	}

	public void Init(string _saveName)
	{
		saveName = _saveName;

		// An empty stored string means nothing was saved under this key, so "0" is written and
		// later reads find a number.
		if(PlayerPrefs.GetString(saveName) != string.Empty)
		{
			scoreFont.text = PlayerPrefs.GetString(saveName);
		}else{
			PlayerPrefs.SetString(saveName , "0");
			Reset();
		}
	}
	
	public void Show(float _delay = 0.5f)
	{
		iTween.MoveTo(gameObject
	              , iTween.Hash("y", General.GetScrNorthPoint()
	              , "delay", _delay
	              , "time", 1.5f
	              , "easetype", iTween.EaseType.easeOutExpo));
	}
	
	public void Hide(float _delay = 0.5f)
	{
		iTween.MoveTo(gameObject
		              , iTween.Hash("y", General.GetScrNorthPoint() + height
		              , "delay", _delay
		              , "time", 1.5f
		              , "easetype", iTween.EaseType.easeOutExpo));
	}
	
	public bool TrySetHighScore(int _score)
	{
		bool HighScore = false;

		// Only a strictly greater score is saved; an equal score returns false and leaves the text
		// unchanged.
		if(_score > int.Parse(scoreFont.text))
		{
			PlayerPrefs.SetString(saveName , _score.ToString());
			SetScore(_score);
			HighScore = true;
		}

		return HighScore;
	}

	public void ShowAndStarEmit()
	{
		iTween.MoveTo(gameObject
		              , iTween.Hash("y", General.GetScrNorthPoint()
		              , "time", 1.5f
		              , "easetype", iTween.EaseType.easeOutExpo));

		// Scaling to the current x scale changes nothing visible, but after half a second its
		// OnComplete calls EmitStars.
		iTween.ScaleTo(gameObject
                       , iTween.Hash("x", transform.localScale.x
                       , "time", .5f
                       , "easetype", iTween.EaseType.easeOutExpo
                       , "OnComplete", "EmitStars"));
	}
 
	public bool TrySetHighScore(string _score)
	{
		return TrySetHighScore(int.Parse(_score));
	}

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
		AudioSource.PlayClipAtPoint(SFX.GetSFX("UnlocalizedSounds/Effects/Fanfare"),Vector3.zero);
		if(ps != null)
		{
			ps.playOnAwake = true;
			ps.enableEmission = true;
			// Emission stays on for one particle-system duration and is then switched off.
			yield return new WaitForSeconds(ps.duration);
			ps.enableEmission = false;
		}else{
			yield return null;
		}
	}

	public void IncreaseScore(int _score = 1)
	{
		scoreFont.text = (int.Parse(scoreFont.text) + _score).ToString();
	}
	
	public int GetScore()
	{
		return int.Parse(scoreFont.text);
	}
	
	public void Reset()
	{
		scoreFont.text = "0";
	}

}
