/*
 * Tracks what has been added to the dough and animates the dough bowl. Awake takes the dough's
 * scene height as its top, drops it to a fixed bottom height and records the span between them.
 * Each FindAdd adds a color to a keyed total, raises a target height, tints the dough and readies
 * the next-stage button. LateUpdate eases the dough toward the target height. The object persists
 * across loads and destroys itself in the first scene whose name lacks Cooking.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CookingRecepie : MonoBehaviour
{
    /// <summary>
    /// Holds keyed totals; a repeated key sums the colors component by component, alpha included.
    /// </summary>
    public Dictionary<string, Color> recepie;
    public GameObject dough;
    private float doughMaxY;
    private float doughMinY = -40.72083f;
    public Color currentDoughColor;
    private float doughIncease;
    private GameObject aboveBowl;
    private float originalDoughDiff;
    private CookingNextStageButton cnsb;

    public CookingRecepie()
    {
    }

    private void Awake()
    {
        this.recepie = new Dictionary<string, Color>();
        UnityEngine.Object.DontDestroyOnLoad(gameObject);
        this.GetDough();
        this.doughMaxY = this.dough.transform.position.y;
        Vector3 position = this.dough.transform.position;
        position.y = this.doughMinY;
        this.dough.transform.position = position;
        this.currentDoughColor = this.dough.transform.GetChild(0).gameObject.renderer.material.color;
        this.doughIncease = this.dough.transform.position.y;
        // The span from bottom to top; for example, a top of 10 and the bottom of -40.72083 give
        // 50.72083. FindAdd divides by this span.
        this.originalDoughDiff = this.doughMaxY - this.dough.transform.position.y;
        this.cnsb = GameObject.Find("NextStageButton").GetComponent<CookingNextStageButton>();
    }

    private void GetDough()
    {
        this.dough = GameObject.Find("DoughPivot").gameObject;
    }

    private void Start()
    {
    }

    public void FindAdd(string k, Color v)
    {
        if (this.recepie.ContainsKey(k))
        {
            this.recepie[k] += v;
        }
        else
        {
            this.recepie.Add(k, v);
        }
        if (this.dough != null)
        {
            if (this.doughIncease < this.doughMaxY)
            {
                // The target rises by deltaTime * alpha * its remaining/total; e.g. at half the range
                // with alpha 70 and deltaTime 0.02 it rises 0.7 units. Calls made once the dough
                // reaches the top add nothing.
                this.doughIncease += (((Time.deltaTime * v.a) * (this.doughMaxY - this.doughIncease)) / this.originalDoughDiff);
            }
            this.ColorDough(v);
        }
        this.cnsb.MakeReadyForBeforeOven();
    }

    private void ColorDough(Color v)
    {
        GameObject doughSprite = this.dough.transform.GetChild(0).gameObject;
        Vector3 to = new Vector3(doughSprite.renderer.material.color.r, doughSprite.renderer.material.color.g, doughSprite.renderer.material.color.b);
        Vector3 target = new Vector3(v.r, v.g, v.b);
        float a = v.a;
        // Alpha picks the blend rate: 250 gives 10 × deltaTime, 70 gives 2 × deltaTime and any
        // other value 0.25 × deltaTime. At deltaTime 0.02 and alpha 70, the color moves 4% of the
        // way to v per call.
        if (a == 250f)
        {
            to = Vector3.Lerp(to, target, Time.deltaTime * 10f);
        }
        else if (a == 70f)
        {
            to = Vector3.Lerp(to, target, Time.deltaTime * 2f);
        }
        else
        {
            to = Vector3.Lerp(to, target, Time.deltaTime * 0.25f);
        }
        // Alpha is reset to 1 whatever alpha v carried.
        Color color = new Color(to.x, to.y, to.z, 1f);
        doughSprite.renderer.material.color = color;
        this.currentDoughColor = color;
    }

    public void GetRecepie()
    {
    }

    private void LateUpdate()
    {
        if (!Application.loadedLevelName.Contains("Cooking"))
        {
            // Destroyed immediately once a scene without Cooking in its name is active, which ends
            // the persistence set up in Awake.
            UnityEngine.Object.DestroyImmediate(gameObject);
        }
        else if (this.dough != null)
        {
            Vector3 position = this.dough.transform.position;
            position.y = this.doughIncease;
            this.dough.transform.position = Vector3.Lerp(this.dough.transform.position, position, Time.smoothDeltaTime);
        }
    }

    private void OnDestroy()
    {
    }
}
