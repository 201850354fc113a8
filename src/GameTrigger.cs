/*
 * Makes a scene object act as the entry point to a game. It reads the game's progress value from
 * PlayerPrefs. On a click it either runs a one-time "new game found" sequence, or opens the game
 * through a Transition component or by instantiating gamePrefab. Clicks arrive through
 * InputManager's ThrowMouseEvent, which is subscribed in Start and removed in OnDestroy. Static
 * helpers read and write the same "VV_<name>_state" keys, so other code can query or set progress
 * by game name.
 */
using UnityEngine;
using System.Collections;

public class GameTrigger : MonoBehaviour
{
    public GameObject gamePrefab;
    private string game;

    /// <summary>
    /// Mirrors the stored PlayerPrefs value: 0 is NotFound, 1 is Found and 2 is Unlocked. GetState
    /// refreshes it.
    /// </summary>
    private GameTriggerState state;

    private Transition transition;

    // Optional child to use as "markered"
    private exSprite outline;

    private AudioClip buttonClick;

    /// <summary>
    /// Being static, it is shared by every trigger, so while one trigger's found sequence runs no
    /// other trigger responds. Each GameTrigger.Start sets it back to true.
    /// </summary>
    private static bool allowClick = true; // simple way to solve instantiation problems

    void Start ()
    {
        allowClick = true;
        buttonClick = SFX.GetSFX("UnlocalizedSounds/Effects/Knapp_2");

        // A single child is taken as the highlight outline. It must carry an exSprite, and it
        // stays hidden until a click.
        if (transform.childCount == 1) {
            outline = transform.GetChild(0).GetComponent<exSprite>();
            outline.renderer.enabled = false;
        }
    
        InputManager.Instance.ThrowMouseEvent += new InputManager.MouseEventHandler(MouseInputHandler);

        transition = GetComponent<Transition>();

        GetState();
        print(gameObject.name+" state: "+state);

        // For an undiscovered game, TransitOnClick(false) is set on the Transition.
        // MouseInputHandler and NewGameFoundRoutine then call Transit themselves.
        if (state == GameTriggerState.NotFound && transition != null) {
            transition.TransitOnClick(false);
        }

        // A collider is added when none exists, because a raycast can only hit an object that has
        // a collider.
        if (collider == null)
            gameObject.AddComponent<BoxCollider>();
    }

    public void MouseInputHandler(GameObject triggeringObject, MouseEventType eventType, ButtonType buttonType, RaycastHit hit)
    {
        // Every trigger receives every mouse event, so each one filters by its own GameObject.
        if (triggeringObject == gameObject) {
            if (eventType == MouseEventType.IsClicked && RespondToClick()) {
                if (outline != null)
                    outline.renderer.enabled = true;
                AudioSource.PlayClipAtPoint(buttonClick, Vector3.zero);

                Settings.charactersLocation = Application.loadedLevelName;

                // The Found value is written before the animation starts, and NewGameFoundRoutine
                // opens the game when the animation ends.
                if (state == GameTriggerState.NotFound) {
                    SetState(GameTriggerState.Found);
                    Settings.OnNewGameFound();
                    StartCoroutine(NewGameFoundRoutine());
                } else {
                    if (transition != null) {
                        transition.Transit(true);
                    } else
                    if (gamePrefab != null) {
                        allowClick = true; // Reset clickallow bool
                        Instantiate(gamePrefab);
                    }
                }
            } else if (eventType == MouseEventType.IsNotClicked && outline != null) {
                outline.renderer.enabled = false;
            }
        }
    }

    /// <summary>
    /// Sprite, collider and outline are toggled together, so a hidden trigger cannot be clicked.
    /// </summary>
    public void Hide(bool hide)
    {
        renderer.enabled = !hide;
        collider.enabled = !hide;
        if (outline != null) {
            outline.renderer.enabled = !hide;
        }
    }

    public void EnableCollider (bool enable)
    {
        collider.enabled = enable;
    }

    public void PlayFindSfx()
    {
        AudioClip sfx = SFX.GetSFX("UnlocalizedSounds/Effects/Hitta nytt spel_1");
        AudioSource.PlayClipAtPoint(sfx, Vector3.zero);
    }

    /// <summary>
    /// Clears allowClick and marks a transition in progress. It then flies an icon for this game
    /// from the trigger toward the camera while scaling it up from zero, lets Pippi comment, and
    /// has VVIcon swallow the icon. Last, it opens the game the same way a normal click would.
    /// </summary>
    private IEnumerator NewGameFoundRoutine()
    {	
        allowClick = false;
        Settings.transitionInProgress = true;
        GameObject gameIcon = (GameObject)Resources.Load("_GameIcon2");
        if (gameIcon != null) {
            gameIcon = (GameObject)Instantiate(gameIcon, transform.position, Quaternion.identity);
            exSprite iconSprite = gameIcon.GetComponentInChildren<exSprite>(); // get icon particle sprite
            string textureName = string.Empty;
            if (transition != null) {
                textureName = transition.gotoScene;
            } else if (gamePrefab != null) {
                textureName = gamePrefab.name; // should match texture name in inspector!
            }
            // The icon frame is looked up by the scene name or the prefab name. A negative index
            // leaves the prefab's default sprite.
            int textureIndex = iconSprite.atlas.GetIndexByName(textureName);
            if (textureIndex >= 0) {
                iconSprite.SetSprite(iconSprite.atlas, textureIndex, false);
            }
            // The target is x 0, y 0, 10 units past the camera's z. Move and scale both take 0.75
            // s, matching the wait below.
            Vector3 toPos = new Vector3(0f, 0, Camera.main.transform.position.z+10f);
            iTween.MoveTo (gameIcon, toPos, 0.75f);
            iTween.ScaleFrom (gameIcon, Vector3.zero, 0.75f);
            PlayFindSfx();
            yield return new WaitForSeconds(0.75f);
            PippiCharacter pippi = GameObject.Find("Pippi").GetComponent<PippiCharacter>();
            // Pippi comments only when idle and when no HideSeek_GameManager instance exists.
            // Otherwise a fixed 1 s pause is used.
            if (!pippi.IsBusy() && HideSeek_GameManager.instance == null) {
                AudioClip comment = Localizer.GetSound("005_00");
                yield return StartCoroutine(pippi.CommentRoutine(comment));                
            } else {
                yield return new WaitForSeconds(1f);
            }
            A0016_VVICON icon = GameObject.Find ("VVIcon").GetComponent<A0016_VVICON> ();
            // SwallowObject returns a duration, and the routine waits exactly that long.
            float waitTime = icon.SwallowObject (gameIcon);
            yield return new WaitForSeconds(waitTime);
        } else {
            // If the icon resource is missing, the sequence is skipped after one frame and the
            // game opens straight away.
            yield return null;
        }
        Settings.transitionInProgress = false;
        // On the Transition branch allowClick is left false here. The next GameTrigger.Start
        // resets it.
        if (transition != null) {
            transition.Transit(true);
        } else if (gamePrefab != null) {
            Instantiate(gamePrefab);
            allowClick = true; // Allow click when gamePrefab is being displayed
        }
    }

    private bool RespondToClick()
    {
        if (!allowClick) {
            return false;
        }
        // The Coins game ignores clicks while a CoinGameManager instance exists.
        if (gamePrefab != null && gamePrefab.name == "Coins" && CoinGameManager.instance != null) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// PlayerPrefs.GetInt yields 0 for a missing key, so a game never seen reads as NotFound.
    /// Values outside 0–2 leave state unchanged.
    /// </summary>
    private void GetState()
    {
        string key = GetGameStateKey();
        print(key);
        int stateValue = PlayerPrefs.GetInt(GetGameStateKey());
        switch (stateValue) {
        case 0:
            state = GameTriggerState.NotFound;
            break;
        case 1:
            state = GameTriggerState.Found;
            break;
        case 2:
            state = GameTriggerState.Unlocked;
            break;
        default:
            break;
        }
    }

    /// <summary>
    /// Writes the value, then re-reads it so the state field matches what is stored.
    /// </summary>
    private void SetState(GameTriggerState newState)
    {
        string key = GetGameStateKey();
        if (newState == GameTriggerState.Found) {
            PlayerPrefs.SetInt(key, 1);
        } else if (newState == GameTriggerState.Unlocked) {
            PlayerPrefs.SetInt(key, 2);
        } else {
            PlayerPrefs.SetInt(key, 0);
        }
        GetState();
    }

    /// <summary>
    /// Uses the same mapping for callers without a trigger instance. The game argument must be the
    /// scene or prefab name a trigger uses, because the key is built the same way.
    /// </summary>
    public static void SetState(GameTriggerState newState, string game)
    {
        string key = "VV_" + game + "_state";
        if (newState == GameTriggerState.Found) {
            PlayerPrefs.SetInt(key, 1);
        } else if (newState == GameTriggerState.Unlocked) {
            PlayerPrefs.SetInt(key, 2);
        } else {
            PlayerPrefs.SetInt(key, 0);
        }
    }

    private void OnDestroy()
    {
        InputManager.Instance.ThrowMouseEvent -= new InputManager.MouseEventHandler(MouseInputHandler);
    }

    /// <summary>
    /// With a Transition the key comes from gotoScene, e.g. "Krumelur" gives "VV_Krumelur_state".
    /// Without one it comes from gamePrefab.name, so gamePrefab must then be set.
    /// </summary>
    private string GetGameStateKey()
    {
        if (transition != null) {
            return ("VV_" + transition.gotoScene + "_state");
        } else {
            return ("VV_" + gamePrefab.name + "_state");
        }
    }

    /// <summary>
    /// Returns true only when both the Cursing and the Dress values are above 0, meaning Found or
    /// Unlocked.
    /// </summary>
    public static bool AllGameObjectGamesFound()
    {
        string key = "VV_Cursing_state";
        int stateValue = PlayerPrefs.GetInt(key);
        if (stateValue > 0) {
            key = "VV_Dress_state";
            stateValue = PlayerPrefs.GetInt(key);
            if (stateValue > 0) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Splits the GamesList text resource on ':' and counts the names whose stored value is above
    /// 0. For "A:B:C" with B Found and C Unlocked, the result is 2.
    /// </summary>
    public static int NrofGamesFound()
    {
        TextAsset gamesList = (TextAsset)Resources.Load("GamesList");
        string[] games = gamesList.text.Split(':');
        int nrof = 0;
        foreach (string game in games) {
            int value = PlayerPrefs.GetInt("VV_" + game + "_state");
            if (value > 0) {
                nrof++;
                print(game+" is marked as found");
            }
        }
        return nrof;
    }
}
