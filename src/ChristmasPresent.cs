/*
 * A present sprite that survives scene loads and stays hidden until the scene named by location is
 * loaded. On its first visit there it jumps to a random child of ChristmasPresentLocations, gains
 * a box collider and subscribes to InputManager mouse events. A click then hands receiverIndex and
 * the present itself to PresentHunt.
 */
using System;
using UnityEngine;

public class ChristmasPresent : MonoBehaviour
{
    public int receiverIndex;
    public string presentTextureName;
    public string location;
    private exSprite presentSprite;
    private bool initiated;

    private void Start()
    {
        this.presentSprite = GetComponent<exSprite>();
        int indexByName = this.presentSprite.atlas.GetIndexByName(this.presentTextureName);
        this.presentSprite.SetSprite(this.presentSprite.atlas, indexByName, false);
        renderer.enabled = false;
        // Kept across loads so that OnLevelWasLoaded still fires in later scenes.
        UnityEngine.Object.DontDestroyOnLoad(gameObject);
    }

    private void OnLevelWasLoaded()
    {
        if (Application.loadedLevelName == this.location)
        {
            // One-time setup: later visits only re-enable the collider and renderer, so the
            // collider is added and the handler subscribed once.
            if (!this.initiated)
            {
                GameObject locations = GameObject.Find("ChristmasPresentLocations");
                if (locations != null)
                {
                    int index = UnityEngine.Random.Range(0, locations.transform.childCount);
                    Transform child = locations.transform.GetChild(index);
                    transform.position = child.transform.position;
                }
                gameObject.AddComponent<BoxCollider>();
                InputManager.Instance.ThrowMouseEvent += new InputManager.MouseEventHandler(this.MouseInputHandler);
                this.initiated = true;
            }
            collider.enabled = true;
            renderer.enabled = true;
        }
        else
        {
            renderer.enabled = false;
            // Before the first visit to location, no collider has been added yet.
            if (collider != null)
            {
                collider.enabled = false;
            }
        }
    }

    public void MouseInputHandler(GameObject triggeringObject, MouseEventType eventType, ButtonType buttonType, RaycastHit hit)
    {
        if (triggeringObject == gameObject && eventType == MouseEventType.IsClicked)
        {
            MonoBehaviour.print("Clicked present!");
            // Disabling the collider stops further raycast hits while this scene stays loaded.
            collider.enabled = false;
            PresentHunt.instance.OnPresentFound(this.receiverIndex, this);
            transform.position = Vector3.zero;
        }
    }

    private void OnDestroy()
    {
        InputManager.Instance.ThrowMouseEvent -= new InputManager.MouseEventHandler(this.MouseInputHandler);
    }
}
