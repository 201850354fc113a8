/*
 * Static lookups for localized text, sounds and textures loaded from Resources under a folder per
 * Settings.language; missing sounds and textures are logged and returned as null.
 */
using UnityEngine;

using System;

public class Localizer{

	public static string source = null;
    public static string GetString(string _key){
        // The text file is reloaded into the shared source on every call, and FindString relies on
        // source being set.
        source = GetSource();
        return FindString(_key);
    }

    public static string GetSource()
    {
        TextAsset xmlFile = (TextAsset)Resources.Load("Localization/" + Settings.language +"/Text/text",typeof(TextAsset));
        return xmlFile.text;
    }

    public static string FindString(string _key)
    {
        string beginKeyString = "<" + _key + ">";
        string endKeyString = "</" + _key + ">";
        int keyStartIndex = source.IndexOf(beginKeyString);
        int keyEndIndex = source.IndexOf(endKeyString);
        // Returns the text between the first opening and closing tags: for "<title>Hi</title>" the
        // start is 0 + 7 = 7 and the end tag is at 9, giving Substring(7, 2) = "Hi"; both tags
        // must exist.
        return source.Substring(keyStartIndex + beginKeyString.Length, keyEndIndex - (keyStartIndex + beginKeyString.Length));

    }

    public static AudioClip GetSound(string _key){

      AudioClip soundClip = (AudioClip)Resources.Load("Localization/" + Settings.language +"/Sounds/" + _key);
      if(soundClip == null){
        Debug.LogError("Localizer.GetSound(): SoundFile is NULL! key: " + _key);
      }
      return soundClip;
    }

	public static AudioClip GetGutturalSound(string key){

      string subFolder = "en_sv/";
	  // German has its own guttural folder; every other language shares en_sv.
	  if(Settings.language == Language.de) subFolder = "de/";
	  AudioClip soundClip = (AudioClip)Resources.Load("Localization/Guttural/" + subFolder + key);
	  if(soundClip == null){
		Debug.LogError("Localizer.GetGutturalSound(): SoundFile is NULL! key: " + key);
	  }
	  return soundClip;
    }

	public static Texture GetTexture(string key){
	  Texture t = (Texture)Resources.Load("Localization/" + Settings.language +"/Textures/" + key);
	  if(t == null){
	  	Debug.LogError("Localizer.GetTexture(): couldn't load texture " + key);
	  }
	  return t;
	}
}
