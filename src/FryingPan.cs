using UnityEngine;
using System.Collections;

/// <summary>
/// Frying pan state machine: Empty, then Filling while the pointer is held, Frying, Idle during a
/// flip, and OffScreen once the pancake leaves.
/// </summary>
public class FryingPan : MonoBehaviour 
{
    /// <summary>
    /// Singleton set in Awake; the last instance to wake wins.
    /// </summary>
    public static FryingPan instance = null;

    public GameObject pancakePrefab; // Reference to a pancake prefab that will be used to create new pancakes
    public GameObject instruction;

    public FryingPanState state; // Reference to a FryingPanState object that describes the current state of the frying pan

    private Pancake currentPancake;

    private GameObject flipIcon;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start () 
    {
        // Listen to mouse events from the InputManager singleton
        InputManager.Instance.ThrowMouseEvent += MouseInputHandler;
    }
    
    // Called when a mouse event is thrown
    public void MouseInputHandler(GameObject triggeringObject, MouseEventType eventType, ButtonType buttonType, RaycastHit hit)
    {
        // If the event was not triggered by this game object, return
        if(triggeringObject != gameObject) { return; }

        if (eventType == MouseEventType.IsClicked)
        {
            // If the frying pan is empty, first create a new pancake...
            if (state == FryingPanState.Empty)
            {
                // Pressing on the empty pan starts pouring; the pancake keeps growing until the
                // press is released.
                state = FryingPanState.Filling;
                
                GameObject pancakeObject = (GameObject)Instantiate(pancakePrefab);
                
                currentPancake = pancakeObject.GetComponent<Pancake>();

                currentPancake.Grow(true);
                
                // The sizzle loop also covers the Filling state, so sound starts while pouring.
                StartCoroutine(SizzleRoutine());
                instruction.SetActiveRecursively(false);
            }
            
            // If a pancake is frying on the frying pan, flip it...
            else if(state == FryingPanState.Frying)
            {
                Flip();
            }
            
            // If the frying pan is off-screen, set its state back to Empty
            else if(state == FryingPanState.OffScreen)
            {
                // A press on the pan after the pancake has left only resets it to Empty; pouring
                // needs another press.
                state = FryingPanState.Empty;
            }
        }
        else if (eventType == MouseEventType.IsNotClicked)
        {
            if (state == FryingPanState.Filling)
            {
                // Releasing stops growth, although the pancake keeps growing until it reaches its
                // minimum size.
                currentPancake.Grow(false);
            }
        }
    }

    // Called when a pancake has been fried on both sides and is ready to be served
    public void OnPancakeFinished()
    {
        currentPancake.MoveToPlate(); // Move the pancake to the plate
        
        currentPancake = null; // Clear the current pancake reference (because the frying pan will no longer contain the pancake)
        
        state = FryingPanState.OffScreen; // Set the state of the frying pan to OffScreen
    }

    // Turns the current pancake over to fry the other side
    public void Flip()
    {
        // Idle between flip and landing stops a second click flipping mid-air and ends the sizzle
        // loop.
        state = FryingPanState.Idle;
        PancakeGameControl.instance.DetectFlip(false);
        currentPancake.Flip();
    }

    // Hides the frying pan by turning off it's renderer and collider component
    public void Hide(bool hide)
    {
        renderer.enabled = !hide;
        collider.enabled = !hide;
    }

    // Sets the frying pan and the pancake to a state of frying
    public void Fry()
    {
        state = FryingPanState.Frying;
        PancakeGameControl.instance.DetectFlip();
        // Avoids starting a second sizzle loop if one is still running.
        if (!audio.isPlaying)
        {
            StartCoroutine(SizzleRoutine());
        }
    }

    // Play sfx
    private IEnumerator SizzleRoutine()
    {
        // Stops sound once the state leaves Frying or Filling, for example during a flip.
        while(state == FryingPanState.Frying || state == FryingPanState.Filling)
        {
            if(!audio.isPlaying)
                audio.Play();
            yield return null;
        }
        audio.Stop();
    }

    void OnDestroy()
    {
        // Unregister this instance from the mouse events thrown by the InputManager
        InputManager.Instance.ThrowMouseEvent -= MouseInputHandler;
    }
}
