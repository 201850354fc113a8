/*
 * Switches between a static arm and animated arm variants on each side of a character. Start
 * collects each side's variants, then at the end of the first frame copies the static arms'
 * clothing sprites and colours onto the variants' sleeves. It then shows only the static right arm
 * among the right variants and hides every left variant. Each frame, Update hides a side's static
 * arm while any variant on that side is animating and shows it again once all have stopped.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class JamPippiAnimationHandler : MonoBehaviour {

    GameObject myGameObject;
    public GameObject staticRightArm;
    public GameObject staticLeftArm;
    /// <summary>
    /// Variant arms per side, filled in Start and read by RendererLogic and Update.
    /// </summary>
    GameObject[] leftArms;
    GameObject[] rightArms;

    void Start()
    {
        myGameObject = gameObject;
        leftArms = GetAllArmsOnSide("LeftArmPivot");
        rightArms = GetAllArmsOnSide("RightArmPivot");
        StartCoroutine(LateStart());
    }

    IEnumerator LateStart()
    {
        // Deferred to the end of the first frame, after every Start of that frame has run.
        yield return new WaitForEndOfFrame();
        SetClothingOnAllArmsOnSide(staticRightArm);
        SetClothingOnAllArmsOnSide(staticLeftArm);
        RendererLogic(staticRightArm);
        // The static left arm is in no list, so RendererLogic would take it for a right one.
        foreach (GameObject arm in leftArms) SetRenderersIn(arm, false);
    }
	
	private GameObject[] GetAllArmsOnSide(string s) 
	{
		GameObject[] arms;
		ArrayList gameObjects = new ArrayList();
		Transform[] trans = myGameObject.GetComponentsInChildren<Transform>();
		foreach (Transform t in trans)
		{
			if (t.gameObject.name.Contains(s))
			{
				// Objects whose name contains the character 0 are left out of the variant list.
				if (!t.gameObject.name.Contains("0"))
				{
					if(!gameObjects.Contains(t.gameObject))
						gameObjects.Add(t.gameObject);
				}
			}
		}
		arms = new GameObject[gameObjects.Count];
		for (int i = 0; i < gameObjects.Count; i++)
		{
			arms[i] = (GameObject)gameObjects[i];
		}
		return arms;
	}
	
    private void SetClothingOnAllArmsOnSide(GameObject staticArm) {
        // Scans all descendants of the static arm's parent, so variants must sit somewhere under
        // that parent to get clothing.
        Transform[] trans = staticArm.transform.parent.gameObject.GetComponentsInChildren<Transform>();
        // Reference sleeves come from LArmPivot/LArmClothing and from UArmClothing under the
        // static arm; if either child is missing, the FindChild chain throws.
        exSprite upperArmClothingSprite = staticArm.transform.FindChild("LArmPivot").FindChild("LArmClothing").gameObject.GetComponent<exSprite>();
        exSprite lowerArmClothingSprite = staticArm.transform.FindChild("UArmClothing").gameObject.GetComponent<exSprite>();
        foreach (Transform t in trans)
        {
			// Matches clothing whose parent name contains the static arm's name with every 0
			// removed (for a static arm named X0 it looks for X), leaving out the two reference
			// sprites themselves.
			if (t.gameObject.name.Contains("Clothing") && t.transform.parent.gameObject.name.Contains(staticArm.name.Replace("0", string.Empty)) && t != upperArmClothingSprite.transform && t != lowerArmClothingSprite.transform)
            {
                if (t.gameObject.name.Contains("UArm"))
                {
                    t.gameObject.GetComponent<exSprite>().SetSprite(lowerArmClothingSprite.atlas, lowerArmClothingSprite.index,false);
                    t.gameObject.GetComponent<exSprite>().color = lowerArmClothingSprite.color;
            }
            } 
			else if (t.gameObject.name.Contains("LArmClothing")&&t.parent.gameObject.name.Contains("LArmPivot")&&t.parent.parent.gameObject.name.Contains(staticArm.name.Replace("0", string.Empty)))
			{
				Debug.Log("ex2.atlas: "+ upperArmClothingSprite.atlas + " ex2.index: " + upperArmClothingSprite.index);
                t.gameObject.GetComponent<exSprite>().SetSprite(upperArmClothingSprite.atlas, upperArmClothingSprite.index,false);
                t.gameObject.GetComponent<exSprite>().color = upperArmClothingSprite.color;
			}
        }
    }
    public void SetRenderersIn(GameObject staticArm, bool to)
    {
        foreach (Renderer r in staticArm.GetComponentsInChildren<Renderer>())
        {
            r.enabled = to;
        }
    }
    /// <summary>
    /// The side is chosen by whether the arm is in leftArms. Within that side, the given arm's
    /// renderers are turned on and every other variant's are turned off.
    /// </summary>
    public void RendererLogic(GameObject arm)
    {
        bool left=false;
		for(int i=0;i<leftArms.Length;i++)
		{
			if(leftArms[i]==arm)left=true;
		}
        if (left)
        {
            foreach(GameObject g in leftArms){
                Renderer[] rends = g.GetComponentsInChildren<Renderer>();
                if (g == arm)
                {
                    foreach (Renderer rend in rends)
                    {
                        rend.enabled = true;
                    }
                }
                else
                {
                    foreach (Renderer rend in rends)
                    {
                        rend.enabled = false;
                    }
                }
            }
        }
        else
        {
            foreach (GameObject g in rightArms)
            {
                Renderer[] rends = g.GetComponentsInChildren<Renderer>();
                if (g == arm)
                {
                    foreach (Renderer rend in rends)
                    {
                        rend.enabled = true;
                    }
                }
                else
                {
                    foreach (Renderer rend in rends)
                    {
                        rend.enabled = false;
                    }
                }
            }
        }
    }

    void Update()
    {
        if (IsAnimationPlayingIn(leftArms))
        {
            SetRenderersIn(staticLeftArm, false);
        }
        else
        {
            SetRenderersIn(staticLeftArm, true);
        }
        if (IsAnimationPlayingIn(rightArms))
        {
                SetRenderersIn(staticRightArm, false);
            }
        else
        {
            SetRenderersIn(staticRightArm, true);
        }
    }

    /// <summary>
    /// Returns true if at least one object in the group has a playing Animation, and false for an
    /// empty group; each entry needs an Animation component or the property access throws.
    /// </summary>
    private bool IsAnimationPlayingIn(GameObject[] armGroup)
    {
        bool playing = false;
        for (int i = 0; i < armGroup.Length; i++)
        {
            if (armGroup[i].animation.isPlaying)
            {
                playing = true;
            }
            else
            {
            }
        }
        return playing;
    }
}
