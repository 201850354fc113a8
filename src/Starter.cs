using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// script for one Starter in the game.

// The code is rewritten to expect a varying number of curses depending on
// what code has been found in ExS Bonusitems

// A randomizer has been added which randomly choses which words that will be used

public class Starter : MonoBehaviour 
{
	private AudioClip[] introSpeech;
	private bool introIsPlaying = true;
	
	private const int CURSES_RANK_1_LIMIT = 6;
	private const int CURSES_RANK_2_LIMIT = 13;
	
	void Start () 
	{	
		GameObject speechbubble = GameObject.Find("SpeechBubble");	
		
		// **********************************
		// This is for the newly added found codes thing
		string[] codes = BonusItemsManager.GetFoundCurses();
		// Uses codes.Length before the null check, so a null list throws here rather than being
		// skipped.
		int[] codeVals = new int[codes.Length];
		if(codes!=null)
		{
			// remove all text except the number
			for(int i=0; i<codes.Length; i++)
			{
			   // Each code must be "curseHidden" plus an integer, or int.Parse throws.
			   codeVals[i] = int.Parse(codes[i].Replace("curseHidden", string.Empty));
			}
		}
		
		// create a list with all the curses found
		List<WordContainer> allWords = new List<WordContainer>();
		// Filled alongside allWords but never read.
		List<WordContainer> divWords = new List<WordContainer>();
		
		// add 20 basic words
		for(int i=0; i<=19; i++) // basic words
		{
			WordContainer curse = new WordContainer();		
			curse.type = "02";
			// Rank comes from the word's number: 0–6 gives 1, 7–13 gives 2, above 13 gives 3.
			curse.ranking = GetRank(i);
			curse.word = Localizer.GetString("curseBasic"+i);	
			curse.clipString = "020_02_"+i;
			allWords.Add(curse);
			divWords.Add(curse);
		}
		
		// add all found curses
		for(int i=0; i<codeVals.Length; i++) // found codes
		{
			WordContainer curse = new WordContainer();		
			curse.type = "03";
			curse.ranking = GetRank(codeVals[i]);
			curse.word = Localizer.GetString("curseHidden"+codeVals[i]);
			curse.clipString = "020_03_"+codeVals[i];
			allWords.Add(curse);
			divWords.Add(curse);
		}
		
		List<WordContainer> finalWords = new List<WordContainer>();
		
		int r = 0;
		// create one curse word for each child
		for(int i=0; i<transform.GetChildCount(); i++)
		{
			// Drawn without repeats; needs at least as many words as children, or Range returns 0
			// on an empty list and indexing throws.
			r = Random.Range(0, allWords.Count);
			WordContainer wc = allWords[r];
			// Sounds load only for the chosen words.
			wc.clip = Localizer.GetSound(wc.clipString);
			finalWords.Add(wc);
			allWords.RemoveAt(r);
		}
		
		for(int i=0; i<transform.GetChildCount(); i++)
		{
			GameObject word = transform.GetChild(i).gameObject;
			Word w = word.GetComponentInChildren<Word>();
			WordContainer wc = finalWords[i];
			
			w.setText(wc.word);
			w.SetAudioClip(wc.clip);
			w.SetCurseRanking(wc.ranking);
			// finalWords index i goes to child i, each child holding a Word below it.
			w.setSpeechBubbleRef(speechbubble);
		}
		
		// prepare intro sound
		introSpeech = new AudioClip[] 
		{
			Localizer.GetSound("020_00"), 
			Localizer.GetSound("020_01")
		};

		// Started by name so StopIntro can stop it with StopCoroutine by the same name.
		StartCoroutine("PlayIntro");
	}

    IEnumerator PlayIntro() 
	{
		yield return new WaitForSeconds(1.0f);
		GameObject.Find("Pippi/Body").animation.Play("Speak");
		// Only the first intro clip is played here; introSpeech[1] is loaded but not played.
		yield return new WaitForSeconds(PlayClip(introSpeech[0]));
		StopIntro();		
	}
	
	public float PlayClip(AudioClip clip)
	{	
		GameController.PlaySoundInterruptable(clip);
		
		return clip.length;
	}
	
	public void StopIntro()
	{		
		// Runs once; later calls from CursingSoundManager return at once.
		if( ! introIsPlaying) return;
		introIsPlaying = false;
		
		// hack! stop the clips from playing if interruped audio is used in intro
		GameController.StopSound();
		// -------------
		
		StopCoroutine("PlayIntro");	
		GameObject.Find("Pippi/Body/Head/Mouth").GetComponent<exSpriteAnimation>().Stop();
		GameObject.Find("Pippi/Body/Head/Mouth").GetComponent<exSpriteAnimation>().SetDefaultSprite();
	}
	
	private int GetRank(int _curseNumber)
	{
		int rank = 0;
		
		// Example: 5 gives 1, 13 gives 2, 14 gives 3.
		if(_curseNumber<=CURSES_RANK_1_LIMIT) rank = 1;
		else if(_curseNumber<=CURSES_RANK_2_LIMIT) rank = 2;
		else rank = 3;
		
		return rank;
	}
	
	public void OnDestroy()
	{	
		GameController.StopSound();
	}
}
