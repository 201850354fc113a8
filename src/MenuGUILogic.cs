/*
 * Keeps the menu screen's layout and logo up to date. Awake caches the logo sprite and subscribes
 * to the language-change event. Start runs StartUp at once and again a few frames later, because
 * screen coordinates are not yet correct at first. StartUp pins the settings and intro buttons to
 * the left screen edge and picks the logo sprite for the current language. OnDestroy removes the
 * event handler.
 */
using System.Collections;
using UnityEngine;

public class MenuGUILogic : MonoBehaviour {

	/// <summary>
	/// Static so the static LocalizeLogo can reach it; it is shared by all instances, so the most
	/// recent Awake sets it.
	/// </summary>
	private static exSprite _logoSprite;
    
	void Awake()
	{
		_logoSprite = Camera.main.transform.FindChild("Logo").GetComponent<exSprite>();
        GameEventManager.Instance.ChangedLanguageEvent += OnChangedLanguageEvent;
	}
	
    void Start()
    {
        // Call once, because of the screen coords are wrong the first frame
        StartUp();
        // Call again because of the screen coords are wrong for some frames after the main start call
        StartCoroutine(WaitSomeFramesThenStartUp());
    }
    
    private void StartUp()
    {
        PositionButtons();
        LocalizeLogo();
    }
    
    /// <summary>
    /// Waits five end-of-frame points before repeating StartUp.
    /// </summary>
    IEnumerator WaitSomeFramesThenStartUp()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        StartUp();
    }
    
    void PositionButtons()
    {
        float leftBorder = Camera.main.ViewportToWorldPoint(Vector3.zero).x - 0.5f;
        Transform settingsButton = Camera.main.transform.FindChild("SettingsButton");
        settingsButton.position = new Vector3(leftBorder, settingsButton.position.y, settingsButton.position.z);
        Transform introButton = Camera.main.transform.FindChild("IntroButton");
        introButton.position = new Vector3(leftBorder, introButton.position.y, introButton.position.z);
    }
    
    private static void LocalizeLogo()
    {
        int spriteIndex = 0;
        // set logo
        if(Settings.language == Language.de)
        {
            spriteIndex = _logoSprite.atlas.GetIndexByName("LogoDE");
            _logoSprite.SetSprite(_logoSprite.atlas, spriteIndex, false);
        }
        else
        {
            spriteIndex = _logoSprite.atlas.GetIndexByName("LogoSE");
            _logoSprite.SetSprite(_logoSprite.atlas, spriteIndex, false);
        }
    }
    
    private void OnChangedLanguageEvent()
    {
        LocalizeLogo();
    }
    
    void OnDestroy()
    {
        // Removes the handler so the manager no longer calls into this destroyed object.
        GameEventManager.Instance.ChangedLanguageEvent -= OnChangedLanguageEvent;	
    }
}
