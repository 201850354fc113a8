/*
 * Shows the character's children and plays its animation, except while a HideSeek_GameManager
 * instance exists, when the children are hidden. Toggling the children rather than this object
 * keeps the component active, so Show can be called again later.
 */
using UnityEngine;

public class LillaG_Kitchen : MonoBehaviour
{
    private Animation lillaGAnimation;

    void Awake()
    {
        lillaGAnimation = GetComponentInChildren<Animation>();
    }

    void Start()
    {
        if (HideSeek_GameManager.instance != null) {
            Show (false);
        } else {
            Show (true);
        }
    }

    public void Show(bool show)
    {
        if (show) {
            ShowChildren (true);
            lillaGAnimation.Play();
        } else {
            ShowChildren (false);
        }
    }

    private void ShowChildren(bool show)
    {
        for (int i=0; i<transform.childCount; i++) {
            transform.GetChild(i).gameObject.SetActiveRecursively(show);
        }
    }
}
