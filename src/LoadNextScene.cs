/*
 * Runs in an intermediate loading scene. It sets the screen orientation for the level named in
 * Settings.nextLevel, then loads that level after the loading screen has had a frame to draw.
 */
using UnityEngine;
using System.Collections;

public class LoadNextScene : MonoBehaviour
{
    void Start ()
    {        
        // Entering Pancake saves the current orientation name for SetToPreviousOrientation and
        // forces portrait. Leaving Pancake forces landscape, and any other move keeps the current
        // orientation.
        if (Settings.nextLevel == "Pancake") {
            PlayerPrefs.SetString("VVK_PreviousScreenOrientation", Screen.orientation.ToString());
            SetScreenToPortrait();
        } else if (Settings.previousLevel == "Pancake") {
            SetScreenToLandscape();
        }

        StartCoroutine(LoadNextLevelRoutine());
    }

    public IEnumerator LoadNextLevelRoutine()
    {
        yield return new WaitForEndOfFrame();
        yield return null; // to be sure loading screen is displayed (especially true with WP8 as it doesn't have fade in/out)
        Application.LoadLevel(Settings.nextLevel);
    }

    public void SetScreenToPortrait()
    {
        Screen.orientation = ScreenOrientation.Portrait;
        Screen.autorotateToLandscapeLeft = false;
        Screen.autorotateToLandscapeRight = false;
        Screen.autorotateToPortrait = true;
        Screen.autorotateToPortraitUpsideDown = true;
    }

    public void SetScreenToLandscape()
    {
        Screen.orientation = ScreenOrientation.Landscape;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;
    }

    public void SetToPreviousOrientation()
    {
        // Any stored value other than "LandscapeLeft", including a portrait name, restores
        // LandscapeRight.
        string orientation = PlayerPrefs.GetString("VVK_PreviousScreenOrientation");
        if (orientation == "LandscapeLeft") {
            Screen.orientation = ScreenOrientation.LandscapeLeft;
        } else {
            Screen.orientation = ScreenOrientation.LandscapeRight;
        }
    }
}
