/*
 * Controls the pancake scene. It holds the current mode, frying or decorating, and reacts to
 * clicks on the plate, the frying pan and the silver plate by switching mode and playing camera
 * animations. While frying it watches the accelerometer and tells the frying pan to flip once the
 * summed downward changes pass a threshold. It also schedules spoken instructions after each
 * intro, cancelling them through flags when the player has already done the step. It refits the
 * camera whenever the screen size or orientation changes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PancakeGameControl : MonoBehaviour 
{
    /// <summary>
    /// Static, so the threshold is shared by all instances. It is compared with the summed positive
    /// drops in y acceleration.
    /// </summary>
    public static float flipTreshold = 1.0f;
    
    public static PancakeGameControl instance;
    
    public GameObject pancakeRollPrefab;

    // Current game mode, detectFlip indicates when to activate flip detection
    private PancakeGameMode gameMode;
    /// <summary>
    /// Cleared by DetectFlip(false), by a detected flip and by the plate click, which ends
    /// DetectFlipRoutine on its next frame.
    /// </summary>
    private bool detectFlip;

    // Some object references to the scene
    private GameObject silverPlate;
    private GameObject iconsGroup;
    private ToppingIcons icons;
    private PancakeInventoryManager inventoryManager;

    private Vector3 lastAcc = Vector3.zero;

    private bool startedFrying;
    /// <summary>
    /// The flip hint plays only if no flip, finish or plate click has cleared this by the time the
    /// wait ends.
    /// </summary>
    private bool playFlipInstruction = true;
    private bool playSaveInstruction = true;
    /// <summary>
    /// Cleared after the first decoration intro, so later visits to the plate skip it.
    /// </summary>
    private bool isToHearIntructions=true;

    private AudioClip pancakeLand;
    private AudioClip pancakeFlip;
    private AudioClip pancakeSlide;
    private AudioClip pancakeFold;

    void Awake()
    {
        instance = this;
        // Runs before Start with gameMode at its default value.
        SetCamera();
    }

    void Start()
    {
        // Listen to mouse events from the InputManager singleton
        InputManager.Instance.ThrowMouseEvent += MouseInputHandler;

        silverPlate = GameObject.Find("SilverPlate");
        iconsGroup = GameObject.Find("_Icons");

        icons = iconsGroup.GetComponent<ToppingIcons>();
        inventoryManager = silverPlate.GetComponent<PancakeInventoryManager>();

        pancakeLand = SFX.GetSFX("UnlocalizedSounds/Effects/Pancake_land");
        pancakeFlip = SFX.GetSFX("UnlocalizedSounds/Effects/Flip_pancake");
        pancakeSlide = SFX.GetSFX("UnlocalizedSounds/Effects/Panncake_slide");
        pancakeFold = SFX.GetSFX("UnlocalizedSounds/Effects/Fold_pancake");
        
        iconsGroup.SetActiveRecursively(false);
        // The return value is used as a wait time in seconds before the flip hint.
        float waitTime = Pancake_PippiSpeak.instance.PlayPippiSound(PancakeSound.FryIntro, true);

        StartCoroutine(WaitAndExplainFlip(waitTime));

        SilverPlatter.instance.Hide(true);
    }
    
 // Called when a mouse event (up, down) is thrown from the InputManager singleton
    public void MouseInputHandler(GameObject triggeringObject, MouseEventType eventType, ButtonType buttonType, RaycastHit hit)
    {
        
        // Only watch for mouse down events
        if(eventType == MouseEventType.IsClicked)
        {
            // If the triggering object was the plate...
            if(triggeringObject == Plate.instance.gameObject)
            {
                // If the game is currently in frying mode...
                if(gameMode == PancakeGameMode.FryPancake)
                {
                    // Clicking the plate while frying finishes the pancake: it moves to the plate
                    // and the mode becomes decorating.
                    FryingPan.instance.OnPancakeFinished();
                    gameMode = PancakeGameMode.DecoratePancake;

                    animation.Play("GotoPlate");
                    Plate.instance.ShowArrow(false);
                    // Clearing this ends any running DetectFlipRoutine, so shaking the device
                    // while at the plate cannot flip.
                    detectFlip = false;

                    Pancake_PippiSpeak.instance.StopPippi();
                    playFlipInstruction = false;

                    PlayPancakeFlipSfx();
                }
            }
            else if(triggeringObject == FryingPan.instance.gameObject)
            {
                // Clicking the pan while decorating returns to frying. Otherwise the first click
                // marks frying as started, which releases the wait in WaitAndExplainFlip.
                if(gameMode == PancakeGameMode.DecoratePancake)
                {
                    gameMode = PancakeGameMode.FryPancake;
                    animation.Play("GotoFryingPan");

                    playSaveInstruction = false;
                    
                }
                else if(!startedFrying)
                {
                    startedFrying = true;
                }
            }
            else if(triggeringObject == silverPlate)
            {
                // Each click on the silver plate spawns another roll prefab and cancels the save
                // hint.
                Instantiate(pancakeRollPrefab);
                playSaveInstruction = false;
            }
        }
    }

    public void SwitchMode(PancakeGameMode newMode)
    {
        // Only the two real transitions act; asking for the mode already in use does nothing.
        if(gameMode == PancakeGameMode.FryPancake && newMode == PancakeGameMode.DecoratePancake)
        {
            // With a full inventory the silver plate is hidden before moving to decorating.
            if(inventoryManager.InventoryFull())
                inventoryManager.HideSilverPlate();
            
            FryingPan.instance.OnPancakeFinished();
            gameMode = PancakeGameMode.DecoratePancake;
            animation.Play("GotoPlate");
        }
        else if(gameMode == PancakeGameMode.DecoratePancake && newMode == PancakeGameMode.FryPancake)
        {
            gameMode = PancakeGameMode.FryPancake;
            animation.Play("GotoFryingPan");
        }
    }

    // Called after the animator transition to the plate is complete
    public void OnPannedToPlate()
    {
        iconsGroup.SetActiveRecursively(true);
        inventoryManager.OnDecorationModeStarted();

        if (isToHearIntructions)
        {
            // The decoration intro and its save hint are played only on the first visit.
            float waitTime = Pancake_PippiSpeak.instance.PlayPippiSound(PancakeSound.DecorationIntro, true);
            StartCoroutine(WaitAndExplainSave(waitTime));
            isToHearIntructions = false;
        }

        // A full inventory keeps the platter hidden, as OnDecorationModeStarted left it.
        if (!inventoryManager.InventoryFull())
        {
            SilverPlatter.instance.Hide(false);
            SilverPlatter.instance.SlideIn();
        }

        AudioSource.PlayClipAtPoint(pancakeLand, Vector3.zero);
    }

    // Set detectFlip to begin detecting flipping, or to stop detecting flipping
    public void DetectFlip(bool detect = true){
        // FryingPan.Fry calls this with the default true each time frying starts or resumes after
        // a flip.
        if(detect)
        {
            detectFlip = true;
            StartCoroutine(DetectFlipRoutine());
        }
        else 
        {
            detectFlip = false;
            playFlipInstruction = false;
        }
    }

    // Detects whether the device was flipped or not
    private IEnumerator DetectFlipRoutine()
    {
        Debug.Log("Detect flip routine started");

        // Seeded with the current reading, so the first frame's difference is zero.
        lastAcc = Input.acceleration;
        float yDiff = 0.0f;

        while(detectFlip)
        {
            // Only frames where y acceleration falls count, and the drops add up with no decay.
            // Example: with threshold 1.0, drops of 0.4, 0.3 and 0.4 give 1.1 and trigger a flip,
            // even if rises came between them.
            Vector3 diff = lastAcc - Input.acceleration;
            if(diff.y > 0)
                yDiff += diff.y;

            if(yDiff > flipTreshold)
            {
                // Cleared before FryingPan.Flip, which calls DetectFlip(false) again; the loop
                // ends after this frame's yield.
                detectFlip = false;
                FryingPan.instance.Flip();
                print("Flip detected!");
                playFlipInstruction = false;
            }

            lastAcc = Input.acceleration;
            yield return null;
        }

        Debug.Log("Detect flip routine stopped");
    }

    private void OnReturnToFryMode()
    {
        Plate.instance.Reset();
        Plate.instance.Hide(true);
        icons.Reset();
        SilverPlatter.instance.Hide(true);
    }

    // Adjust orthoSize to fit game resolution 
    private void SetCamera()
    {
        // In the editor the camera keeps its scene setup.
        if(!Application.isEditor) 
        {
            float xDimensions = 768;
            // Half the screen height in world units when the width is taken as 768. Example: a
            // 1024x768 screen gives 768 x 0.75 / 2 = 288, and a 768x1024 screen gives 512.
            float orthoSizeFix = xDimensions * ((Screen.height / (float)Screen.width) / 2);

            if(gameMode == PancakeGameMode.FryPancake)
            {
                Camera.main.orthographic = false;
                // Perspective field of view that shows the same half-height at distance 1500;
                // Rad2Deg turns radians into degrees, doubled for the full angle.
                float theta = Mathf.Atan(orthoSizeFix / 1500);
                Camera.main.fieldOfView = theta * Mathf.Rad2Deg * 2;
                // The perspective camera is centered at the origin, 1500 units back, matching the
                // distance used for the field of view.
                Camera.main.transform.position = new Vector3(0,0,-1500);
            }
            else
            {
                Camera.main.orthographic = true;
                Camera.main.orthographicSize = orthoSizeFix;
                // The orthographic view sits at a fixed offset position at the same depth.
                Camera.main.transform.position = new Vector3(472,750,-1500);
            }
        }
    }

    /// <summary>
    /// These start at default values, so the size check differs on the first frame and SetCamera
    /// runs again then.
    /// </summary>
    private ScreenOrientation screenOrientation;
    private float screenWidth;
    private float screenHeight;
    private float wrongWidth;
    private float wrongHeight;

    void Update()
    {
        // A rotation and a size change are checked separately, so both can call SetCamera in the
        // same frame.
        if(screenOrientation != Screen.orientation) 
        {    
            SetCamera();
            screenOrientation = Screen.orientation;
        }
        
        if(screenWidth != Screen.width || screenHeight != Screen.height)
        {
            screenWidth = Screen.width;
            screenHeight = Screen.height;
            SetCamera();
        }
    }

    void OnDestroy()
    {
        // Unregister this instance from the mouse events thrown by the InputManager
        InputManager.Instance.ThrowMouseEvent -= MouseInputHandler;
    }

    public PancakeGameMode GetCurrentGameMode()
    {
        return this.gameMode;
    }

    public IEnumerator WaitAndExplainFlip(float waitTime)
    {
        // Waits for the intro length plus 3 seconds before checking progress.
        yield return new WaitForSeconds(waitTime + 3);
        
        if(!startedFrying)
        {    
            // Wait until frying has started
            while(!startedFrying)
            {
                yield return null;
            }
            // If frying had not started yet, the hint comes 5 seconds after it does; otherwise it
            // plays right away.
            yield return new WaitForSeconds(5);
        }

        if(playFlipInstruction)
        {
            Pancake_PippiSpeak.instance.PlayPippiSound(PancakeSound.FlipInstruction, true);
        }
    }

    public IEnumerator WaitAndExplainSave(float waitTime)
    {
        // Set to true at the start, so only a click on the pan or the silver plate during the wait
        // cancels the hint.
        playSaveInstruction = true;

        yield return new WaitForSeconds(waitTime + 3);
        
        if(playSaveInstruction)
        {
            Pancake_PippiSpeak.instance.PlayPippiSound(PancakeSound.SaveInstruction, true);
        }
    }

    public void PlayPancakeLandSfx()
    {
        // PlayClipAtPoint creates a temporary source at the world origin for one playback.
        AudioSource.PlayClipAtPoint(pancakeLand, Vector3.zero);
    }

    public void PlayPancakeFlipSfx()
    {
        AudioSource.PlayClipAtPoint(pancakeFlip, Vector3.zero);
    }

    public void PlayPancakeSlideSfx()
    {
        AudioSource.PlayClipAtPoint(pancakeSlide, Vector3.zero);
    }

    public void PlayPancakeFoldSfx()
    {
        AudioSource.PlayClipAtPoint(pancakeFold, Vector3.zero);
    }
}
