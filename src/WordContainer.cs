/*
 * Plain data record that Starter fills for each curse word before copying it into a Word.
 */
using UnityEngine;


public class WordContainer
{	
	public string type;
	public int ranking;
	public string word;
	public AudioClip clip;
	public string clipString;
}
