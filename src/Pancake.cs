/*
 * Models one pancake from pouring to plating. Grow starts ScaleUp, which enlarges the pancake
 * while the button is held and until it passes a minimum size, capping it at a maximum. It then
 * tells the frying pan to fry and starts FryRoutine. FryRoutine darkens the three shader colors of
 * the bottom material every frame, and those of the top material only before the first flip. After
 * a flip, the top stays unchanged until the first colors of both sides nearly match. Flip plays an
 * animation, swaps which material faces up after half a second and resumes frying in fry mode;
 * MoveToPlate stops frying and slides the pancake to the plate.
 */
using UnityEngine;
using System.Collections;

public class Pancake : MonoBehaviour 
{
    /// <summary>
    /// Fry rates are color units lost per second on each channel; at 0.15 a channel falls from 1 to
    /// 0 in about 6.7 seconds.
    /// </summary>
    private float fryRate1 = 0.15f;
    private float fryRate2 = 0.10f;
    private float fryRate3 = 0.05f;
    private float fryRate4 = 0.03f;

    /// <summary>
    /// Scale grows 15 units per second on each axis, so going from 10 to the cap of 50 takes about
    /// 2.7 seconds.
    /// </summary>
    private float scaleRate = 15.0f;
    private float MAX_Scale = 50.0f;
    private float MIN_Scale = 10.0f;

    public GameObject root;

    private bool frying;
    private bool flipped;
    private bool scaleUp;
    private int flipCount;
    
    /// <summary>
    /// Set once both sides' first colors come within 0.005 of each other; nothing here clears it.
    /// </summary>
    private bool equalFryLevelReached;
    private Color baseColor;

    /// <summary>
    /// Stores the unfried first color of material 0.
    /// </summary>
    void Start(){ baseColor = root.renderer.materials[0].GetColor("_Color1");}

    // Returns the named color of the pancake's current upper side material
    public Color GetMaterialColor(string colorPropertyName)
    {
        // flipped tells which of the two materials faces up; it changes only halfway through
        // FlipRoutine.
        if(flipped)
            return root.renderer.materials[1].GetColor(colorPropertyName); 
        else
            return root.renderer.materials[0].GetColor(colorPropertyName);
    }

    // Moves pancake to plate
    public void MoveToPlate()
    {
        frying = false;

        // The -10 degree tilt about z is applied before the flip animation plays.
        transform.Rotate(new Vector3(0, 0, -10));
        if(flipped)
            animation.Play("180 flip 2");
        else
            animation.Play("180 flip 1");
        
        StartCoroutine(MoveToPlateRoutine());
    }

    private IEnumerator MoveToPlateRoutine()
    {
        Vector3 startPos = transform.position;
        Vector3 endPos = new Vector3(Plate.instance.transform.position.x, Plate.instance.transform.position.y, -30.0f);

        float t = 0.0f;

        while(t < 1.0f)
        {
            transform.position = Vector3.Lerp(startPos, endPos, t);
            yield return null;
            // t rises by 1.5 per second, so the slide lasts about two thirds of a second. The
            // assignment after the loop snaps to endPos, because t usually overshoots 1.
            t += Time.deltaTime * 1.5f;
        }
        
        transform.position = endPos;
        // The plate receives the pancake only after it has arrived.
        Plate.instance.currentPancake = gameObject;
    }

    // Returns true if pancake has been flipped or false if not
    public bool IsFlipped()
    {
        if(flipCount > 0)
            return true;
        else
            return false;
    }

    // Begins the scale increaments of the pancake
    public void Grow(bool grow)
    {
        // Grow(false) only clears scaleUp; the running ScaleUp loop sees this on its next frame.
        if(grow)
            StartCoroutine("ScaleUp");
        else 
            scaleUp = false;
    }

    // Increases the scale of the pancake
    private IEnumerator ScaleUp()
    {
        scaleUp = true;
        // Growth continues while the button is held or while the scale is still at or below the
        // minimum. A quick tap at scale 8 therefore still grows the pancake until x passes 10.
        while(scaleUp || !MinSizeReached())
        {
            float growth = scaleRate * Time.deltaTime;
            transform.localScale = new Vector3(transform.localScale.x + growth, transform.localScale.y + growth, transform.localScale.z + growth);
            if(MaxSizeReached()) // Cap growth at MaxGrowth
            {
                // Reaching the cap snaps all axes to 50 and clears scaleUp. The loop then ends
                // after this frame, since 50 is above the minimum, so holding the button longer
                // changes nothing.
                transform.localScale = new Vector3(MAX_Scale, MAX_Scale, MAX_Scale);
                scaleUp = false;
            }
            yield return null;
        }
        // FryingPan.Fry puts the pan into its frying state and starts flip detection.
        FryingPan.instance.Fry(); // Tell the frying pan to start frying
        StartCoroutine(FryRoutine());
    }

    // Starts the process of flipping the pancake
    public void Flip()
    {
        PancakeGameControl.instance.PlayPancakeFlipSfx();
        // Clearing frying ends the running FryRoutine on its next frame.
        frying = false;
        ++flipCount;
        if(flipCount == 1) // If the pancake is being flipped for the first time, make the plate (shadow) visible
            Plate.instance.Hide(false);

        StartCoroutine(FlipRoutine());
    }

    private IEnumerator FlipRoutine()
    {
        if(flipped)
            animation.Play("180 flip 2");
        else
            animation.Play("180 flip 1");

        // The sides swap only after half a second, so GetMaterialColor reports the old top side
        // during the animation.
        yield return new WaitForSeconds(0.5f);

        flipped = !flipped;

        // In decorate mode the pancake lands without resuming frying.
        if(PancakeGameControl.instance.GetCurrentGameMode() == PancakeGameMode.FryPancake)
        {
            FryingPan.instance.Fry(); // Tell the frying pan to start frying
            StartCoroutine(FryRoutine());
        }
        PancakeGameControl.instance.PlayPancakeLandSfx();
    }

    // Fry process
    private IEnumerator FryRoutine()
    {
        frying = true;
        
        // The material indexes are fixed for each FryRoutine; each flip starts a new routine with
        // the swapped pair.
        int topMaterialIndex = 0;
        int bottomMaterialIndex = 1;
        
        if(flipped)
        {
            topMaterialIndex = 1;
            bottomMaterialIndex = 0;
        }

        while(frying)
        {
            FryUnevenly(bottomMaterialIndex);

            // Before any flip the top side darkens slowly, mostly in its second color; afterwards
            // it waits for the sides to match.
            if(flipCount == 0)
                FryEvenly(topMaterialIndex);
            else if(equalFryLevelReached)
                FryUnevenly(topMaterialIndex);
            else
                CheckFryLevels();
            
            yield return null;
        }
    }

    private Color GetAdjustedColor(Color color, float modifier)
    {
        // Each channel drops by rate times frame time and stops at zero, and alpha is set to 1.
        // Example: 0.8 at rate 0.1 with a 0.02 s frame becomes 0.798.
        float r = color.r - (Time.deltaTime * modifier); if(r < 0.0f) r = 0.0f;
        float g = color.g - (Time.deltaTime * modifier); if(g < 0.0f) g = 0.0f;
        float b = color.b - (Time.deltaTime * modifier); if(b < 0.0f) b = 0.0f;

        return new Color(r,g,b,1); 
    }

    private void FryUnevenly(int materialIndex)
    {
        // The materials property is read for each call.
        Color c1 = root.renderer.materials[materialIndex].GetColor("_Color1");
        Color c2 = root.renderer.materials[materialIndex].GetColor("_Color2");
        Color c3 = root.renderer.materials[materialIndex].GetColor("_Color3");
        
        c2 = GetAdjustedColor(c2, fryRate1);
        c3 = GetAdjustedColor(c3, fryRate2);
        // The uneven pattern darkens the second color fastest, then the third, then the first.
        c1 = GetAdjustedColor(c1, fryRate3);
        
        root.renderer.materials[materialIndex].SetColor("_Color1", c1);
        root.renderer.materials[materialIndex].SetColor("_Color2", c2);
        root.renderer.materials[materialIndex].SetColor("_Color3", c3);
    }

    private void FryEvenly(int materialIndex)
    {
        Color c1 = root.renderer.materials[materialIndex].GetColor("_Color1");
        Color c2 = root.renderer.materials[materialIndex].GetColor("_Color2");
        Color c3 = root.renderer.materials[materialIndex].GetColor("_Color3");
        
        c2 = GetAdjustedColor(c2, fryRate1);
        c3 = GetAdjustedColor(c3, fryRate4);
        c1 = GetAdjustedColor(c1, fryRate4);
        
        root.renderer.materials[materialIndex].SetColor("_Color1", c1);
        root.renderer.materials[materialIndex].SetColor("_Color2", c2);
        root.renderer.materials[materialIndex].SetColor("_Color3", c3);
    }

    // Sets the pancake's material color to baseColor
    private void SetBaseColor(int materialIndex)
    {
        root.renderer.materials[materialIndex].SetColor("_Color1", baseColor);
        root.renderer.materials[materialIndex].SetColor("_Color2", baseColor);
        root.renderer.materials[materialIndex].SetColor("_Color3", baseColor);
    }

    private void CheckFryLevels()
    {
        Color c1 = root.renderer.materials[0].GetColor("_Color1");
        Color c2 = root.renderer.materials[1].GetColor("_Color1");
        
        // Compares the first colors of both materials as four-component vectors, alpha included.
        Vector4 change = c1 - c2;
        
        if(change.magnitude < 0.005f)
            equalFryLevelReached = true;
    }
    
    // Returns true if the max scale threshold has been reached
    private bool MaxSizeReached()
    { 
        // Only the x scale is checked; growth is applied equally to all axes.
        if(transform.localScale.x > MAX_Scale) 
            return true;
        else
            return false; 
    }

    // Returns true if the min scale threshold has been reached
    private bool MinSizeReached()
    {
        if(transform.localScale.x > MIN_Scale) 
            return true; 
        else 
            return false;
    }
}
