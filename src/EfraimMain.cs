/*
 * Runs a follow-the-moves memory game. Each round shows a random sequence of moves (1 to 6) one at
 * a time on the show objects, and the player must then press the matching buttons in the same
 * order. GameLoop builds and shows a round. OnClicked handles the play and replay buttons and
 * checks each press against movesArray: a right press advances or starts the next round, and a
 * wrong press calls GameOver. These methods share currentMoveAmount, currentPushedAmount and loop,
 * which hold the round length, the player's place in the answer and how many rounds have been
 * played at that length. The intro speech runs until the play button is pressed or the clip ends.
 */
using UnityEngine;
using System.Collections;

public class EfraimMain : MonoBehaviour
{
	private ScorePlate		efraimScore;
	private HighScorePlate	efraimHighScore;

	private EfraimButton[]	buttons;
	private EfraimShow[]	shows;
	
	private exSprite		pippiSprite;	

	private GameObject		sailors;
	
	private GeneralSoundPlayer generalSoundPlayerScript;
	public	AudioClip	badSound;
	public	AudioClip	goodSound;
	
	GeneralRoundButton	playButton;
	GeneralRoundButton	replayButton;
	
	/// <summary>
	/// Upper bound on sequence length: movesArray holds this many moves, and a round never shows
	/// more.
	/// </summary>
	const int maxMoveChain = 15;
	/// <summary>
	/// Index of the last move shown in a round, so a round shows currentMoveAmount + 1 moves.
	/// </summary>
	private int currentMoveAmount;
	/// <summary>
	/// Index into movesArray of the move the player must press next; GameLoop sets it back to 0
	/// after its opening pause.
	/// </summary>
	private int currentPushedAmount;
	private int[] movesArray;
	/// <summary>
	/// Scratch list of the five moves allowed after a given move, refilled by BuildMovesArray for
	/// every slot.
	/// </summary>
	private int[] nextAvailableMoves;
	private float baseButtonShowTime = 1f;
	/// <summary>
	/// Number of rounds played at each sequence length before the length grows by one.
	/// </summary>
	private int loopAmount = 3;
	
	private bool introIsPlaying = true;
	AudioClip[] introSpeech;
	
	private bool buttonsActive;
	private bool isGameOver;
	
	private int loop;

	private GameObject pippiMouth;
	
	private GeneralSoundPlayer gsScript;
	
	/// <summary>
	/// The mouth runs its speaking animation from the start but stays hidden; PlayIntro and
	/// StopIntro only switch its renderer on and off.
	/// </summary>
	void Awake()
	{
		pippiMouth = GameObject.Find("PippiMouth");
		pippiMouth.GetComponent<exSpriteAnimation>().Play("PippiSpeakSprite");
		pippiMouth.renderer.enabled = false;
		
	}
	
	void Start()
	{
		introSpeech = new AudioClip[]{	Localizer.GetSound("009_00")};
		
		movesArray = new int[maxMoveChain];
		nextAvailableMoves = new int[5];
		
		generalSoundPlayerScript = GameObject.Find("Main Camera").GetComponent<GeneralSoundPlayer>();
		
		pippiSprite = GameObject.Find("EfraimPippi").GetComponent<exSprite>();		
		sailors = GameObject.Find("Sailors");
		
		playButton = GameObject.Find("PlayButton").GetComponent<GeneralRoundButton>();
		replayButton = GameObject.Find("ReplayButton").GetComponent<GeneralRoundButton>();


		// Both arrays are sized for six children, and each loop fills one entry per child found
		// under its parent.
		buttons = new EfraimButton[6];
		GameObject efraimButtonsParent = transform.FindChild("EfraimButtons").gameObject;
		for (int i = 0; i < efraimButtonsParent.transform.childCount; ++i)
		{
			buttons[i] = efraimButtonsParent.transform.GetChild(i).GetComponent<EfraimButton>();
		}
		
		shows = new EfraimShow[6];
		GameObject efraimShowsParent = transform.FindChild("EfraimShow").gameObject;
		for (int i = 0; i < efraimShowsParent.transform.childCount; ++i)
		{
			shows[i] = efraimShowsParent.transform.GetChild(i).GetComponent<EfraimShow>();
		}

		efraimScore = GameObject.Find("Score").GetComponent<ScorePlate>();

		efraimHighScore = GameObject.Find("HighScore").GetComponent<HighScorePlate>();
		efraimHighScore.Init("EfraimScore");
		efraimHighScore.Show(0.5f);
		
		gsScript = gameObject.GetComponent<GeneralSoundPlayer>();
		
		// OnDestroy removes this subscription.
		TouchManager.Instance.BeganTouchEvent += OnClicked;
		StartCoroutine("PlayIntro");
		
		GameController.gameMusic = SFX.GetSFX("UnlocalizedSounds/Effects/Music_Djungelparty");
	}

	/// <summary>
	/// Shows the play button after one second, reveals the speaking mouth, waits for the length of
	/// the clip and then ends the intro.
	/// </summary>
	IEnumerator PlayIntro()
	{
		yield return new WaitForSeconds(1f);
		playButton.AnimateShow(0f, 2f);
		pippiMouth.renderer.enabled = true;
		yield return new WaitForSeconds(PlayClip(introSpeech[0]));
		StopIntro();	
	}
	
	public float PlayClip(AudioClip clip)
	{
		GameController.PlaySoundInterruptable(clip);
		return clip.length ;
	}
	
	public void StopIntro()
	{
		GameController.StopSound();
		StopCoroutine("PlayIntro");
		pippiMouth.renderer.enabled = false;
	}
		
	/// <summary>
	/// Called on a wrong press. It locks input and clears the round counters, so the next game
	/// starts again at one move. It then records the score against the high score, puts the sailors
	/// and buttons into their end poses and starts the three-second wait for the replay button.
	/// </summary>
	private void GameOver()
	{
		isGameOver = true;
		ActivateButtons(false);
		StopCoroutine("GameLoop");
		
		currentMoveAmount = 0;
		currentPushedAmount = 0;
		loop = 0;
		
		// A new high score gets the star effect; any other score just shows the plate.
		if(efraimHighScore.TrySetHighScore(efraimScore.GetScore()))
		{		
			efraimHighScore.ShowAndStarEmit();
		}
		else
		{
			efraimHighScore.Show(0.5f);		
		}
		
		pippiSprite.SetSprite(pippiSprite.atlas, pippiSprite.atlas.GetIndexByName("Pippi7"));

		for (int i = 0; i < sailors.transform.childCount; i++)
		{
			GameObject sailor = sailors.transform.GetChild(i).gameObject;
			
			if (sailor.name == "Sailor1" || sailor.name == "SailorBad")
			{	
				sailor.animation.Play("Knas1");
			}
			else if (sailor.name == "Sailor2")
			{
				sailor.animation.Play("Knas2");
			}
			else if (sailor.name == "Sailor3")
			{
				sailor.animation.Play("Knas3");
			}
			
			sailor.transform.FindChild("Shoes").GetComponent<exSpriteAnimation>().Play("Pose0ShoesSprite");
		}
		
		for(int i = 0; i < buttons.Length; ++i)
		{
			buttons[i].gameObject.GetComponent<EfraimButton>().FallOut();
		}
		
		StartCoroutine("ShowReplay");
		
	}
	
	/// <summary>
	/// Plays one round. The buttons are locked before the first yield, and that part runs as soon
	/// as StartCoroutine is called, so no press is accepted during the two-second pause.
	/// </summary>
	IEnumerator GameLoop()
	{
		ActivateButtons(false);
		yield return new WaitForSeconds(2f);
		currentPushedAmount = 0;
		efraimHighScore.Hide(0.5f);
		
		
		for(int i = 0; i < sailors.transform.childCount;i++)
		{
			GameObject sailor = sailors.transform.GetChild(i).gameObject;
			
			
			sailor.animation.Play("Idle");
			
			sailor.transform.FindChild("Shoes").GetComponent<exSpriteAnimation>().Play("Pose0ShoesSprite");
		}
	
		pippiSprite.SetSprite(pippiSprite.atlas, pippiSprite.atlas.GetIndexByName("Pippi0"));
		
		// The whole sequence is rebuilt every round, so a longer round is a fresh random sequence,
		// not the previous one with a move added.
		BuildMovesArray();
		// Each length is played loopAmount times. With loopAmount 3, loop goes 1, 2, 3 with one
		// move. On the fourth round loop resets to 1 and currentMoveAmount becomes 1 (two moves),
		// and so on. Once currentMoveAmount reaches 14, neither branch runs, and every later round
		// shows 15 moves.
		if (loop < loopAmount) 
		{
			loop++;
		}
		else if(currentMoveAmount < maxMoveChain - 1)
		{
			loop = 1;
			++currentMoveAmount;
		}
		
		for(int i = 0; i <= currentMoveAmount; ++i)
		{
			int currentMove = movesArray[i];
		
			// buttons and shows both have six entries, so j also indexes shows; every show whose
			// id equals the move is animated.
			for(int j = 0; j < buttons.Length; ++j)
			{
				if(shows[j].GetId() == currentMove)
				{
					shows[j].AnimateShow();
				}
			}
			
			// A one-second gap separates moves, and there is no wait after the last move before
			// the buttons open.
			if(i != currentMoveAmount)
			{
				yield return new WaitForSeconds(1f);
			}
		}
		
		ActivateButtons(true);	
		AnimateAllButtons(true);
		
	}
	
	/// <summary>
	/// Fills all maxMoveChain slots with moves from 1 to 6 (the integer Random.Range leaves out its
	/// upper bound) so that no two neighbouring moves are equal. For prevMove 3, nextAvailableMoves
	/// becomes {1,2,4,5,6}, and one of these is drawn.
	/// </summary>
	private void BuildMovesArray()
	{
		movesArray[0] = Random.Range(1,7);
		
		for (int i = 1; i < maxMoveChain; ++i)
		{
			int prevMove = movesArray[i - 1];
			int availableMovesIndex = 0;
			
			for(int j = 1; j < 7; ++j)
			{
				if(j != prevMove)
				{
					nextAvailableMoves[availableMovesIndex] = j;
					++availableMovesIndex;
				}
			}
			
			 // All five slots are filled every time, because exactly one of the six moves is
			 // skipped.
			 movesArray[i] = nextAvailableMoves[Random.Range(0, nextAvailableMoves.Length)];
		}	
	}
	
	private void ActivateButtons(bool _activate)
	{
		for (int i = 0; i < buttons.Length; ++i)
		{
			buttons[i].SetActivated(_activate);
		}
		
		buttonsActive = _activate;
	}
	
	/// <summary>
	/// Puts every sailor into the pressed move's pose, a few milliseconds apart. SailorBad draws a
	/// different random pose instead, trying up to 50 times; if every try repeats the move, it ends
	/// up in the correct pose. After all sailors are posed, one of six sailor sounds is chosen at
	/// random and played.
	/// </summary>
	IEnumerator UpdateSailors(int _makeThisMove)
	{
		for (int i = 0; i < sailors.transform.childCount; i++)
		{
			GameObject sailor = sailors.transform.GetChild(i).gameObject;
			
			if (sailor.name == "SailorBad")
			{
				int sailorBadWrongMove = _makeThisMove;
				int breakCount = 0;
				
				while(breakCount < 50 && sailorBadWrongMove == _makeThisMove)
				{
					sailorBadWrongMove = Random.Range(1,7);
					breakCount++;
				}
				
				sailor.animation.Play("Pose" + sailorBadWrongMove);
				sailor.transform.FindChild("Shoes").GetComponent<exSpriteAnimation>().Play("Pose" + sailorBadWrongMove + "ShoesSprite");
			
			}
			else
			{
				sailor.animation.Play("Pose" + _makeThisMove);
				sailor.transform.FindChild("Shoes").GetComponent<exSpriteAnimation>().Play("Pose" + _makeThisMove + "ShoesSprite");
			}
			
			yield return new WaitForSeconds(0.005f + Random.Range(0f,0.005f));
		}
		
		int sailorsSound = Random.Range(1,7);
		
		if(sailorsSound == 1)
		{
			gsScript.Play(Guttural.GetGuttural("UnlocalizedSounds/Sailors/Sailors_1", false), 1f, 1f);
		}
		if(sailorsSound == 2)
		{
			gsScript.Play(Guttural.GetGuttural("UnlocalizedSounds/Sailors/Sailors_2", false), 1f, 1f);
		}
		if(sailorsSound == 3)
		{
			gsScript.Play(Guttural.GetGuttural("UnlocalizedSounds/Sailors/Sailors_3", false), 1f, 1f);
		}
		if(sailorsSound == 4)
		{
			gsScript.Play(Guttural.GetGuttural("UnlocalizedSounds/Sailors/Sailors_4", false), 1f, 1f);
		}
		if(sailorsSound == 5)
		{
			gsScript.Play(Guttural.GetGuttural("UnlocalizedSounds/Sailors/Sailors_5", false), 1f, 1f);
		}
		if(sailorsSound == 6)
		{
			gsScript.Play(Guttural.GetGuttural("UnlocalizedSounds/Sailors/Sailors_6", false), 1f, 1f);
		}
		
	}
	
	/// <summary>
	/// Raycasts every touch that began this frame through all colliders on its path. Hits on the
	/// replay and play buttons are handled on the spot. For game buttons only the last one hit is
	/// kept, and that press is judged once, after the loop.
	/// </summary>
	void OnClicked(GenericTouch[] _genericTouches)
	{	
		EfraimButton efraimButton = null;
		
		for (int i = 0; i < _genericTouches.Length; ++i)
		{
			if (_genericTouches[i].phase == TouchPhase.Began)
			{
				// Each began touch casts from its own position.
				RaycastHit[] hits = Physics.RaycastAll(Camera.main.ScreenPointToRay(_genericTouches[i].position), 1000f);
				
				for(int j = 0; j < hits.Length; j++)
				{
					GameObject go = hits[j].collider.gameObject;
				
					// Resets the score and hides the buttons; the new GameLoop starts from the
					// counters that GameOver cleared.
					if (isGameOver && go == replayButton.gameObject)
					{
						StopCoroutine("ShowReplay");
						StartCoroutine("GameLoop");
						efraimScore.Reset();
						AnimateAllButtons(false);
						isGameOver = false;
					}
					
					// Stop intro speech
					if(introIsPlaying && go == playButton.gameObject)
					{
						introIsPlaying = false;
						StartCoroutine("GameLoop");
						StopIntro();
					}

					for (int k = 0; k < buttons.Length; ++k)
					{
						if (buttons[k].gameObject == go)
						{
							efraimButton = go.GetComponent<EfraimButton>();
						}
					}
				}
			}
		}
		
		// A touch that hit no game button, or one that arrives while a round is being shown, is
		// ignored.
		if (efraimButton == null)
			return;
		
		if(!buttonsActive)
			return;
		
		// Example: with currentMoveAmount 2 and moves {4,1,6}, pressing 4 and then 1 moves
		// currentPushedAmount to 2. Pressing 6 then matches the last move, starts the next round
		// and hides the buttons, while pressing any other button ends the game.
		if(efraimButton.GetId() == movesArray[currentPushedAmount])
		{			
			generalSoundPlayerScript.Play(goodSound, 1f, 1f);
	
			efraimScore.IncreaseScore(1);
			StartCoroutine("UpdateSailors", movesArray[currentPushedAmount]);
			
			pippiSprite.SetSprite(pippiSprite.atlas, pippiSprite.atlas.GetIndexByName("Pippi" + movesArray[currentPushedAmount]));
			
			if(currentPushedAmount == currentMoveAmount)
			{
				StartCoroutine("GameLoop");
				AnimateAllButtons(false);
			}
			
			// The increment comes after the last-move check, so that check compares against the
			// index of the press just made.
			currentPushedAmount++;
		}
		else
		{
			generalSoundPlayerScript.Play(badSound, 1f, 1f);
			GameOver();			
		}	
	}
	
	/// <summary>
	/// Each button gets its own random extra delay of up to a quarter second on top of
	/// baseButtonShowTime, so the buttons pop in or out unevenly.
	/// </summary>
	private void AnimateAllButtons(bool _show)
	{
		for (int i = 0; i < buttons.Length; ++i)
		{
			if(_show)
			{
				buttons[i].AnimateShow(baseButtonShowTime +  Random.Range(0f,0.25f));
			}
			else
			{
				buttons[i].AnimateHide(baseButtonShowTime + Random.Range(0f,0.25f), 0.5f);
			}
		}
	}
	
	/// <summary>
	/// Started by GameOver; the replay handler stops it if it is still waiting.
	/// </summary>
	IEnumerator ShowReplay()
	{
		yield return new WaitForSeconds(3f);
		replayButton.AnimateShow(0f, 2f);
	}
	
	/// <summary>
	/// Stops the round and sailor coroutines, removes the touch subscription and silences sound and
	/// music when the object is destroyed.
	/// </summary>
	void OnDestroy()
	{
		StopCoroutine("GameLoop");
		StopCoroutine("UpdateSailors");
		
		TouchManager.Instance.BeganTouchEvent -= OnClicked;
		
		GameController.StopSound();
		GameController.StopMusic();
	}
	
	
}
