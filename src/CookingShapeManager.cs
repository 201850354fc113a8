/*
 * Owns the cookie cutter shapes under this object and the cookies they make. Awake attaches a
 * CookingShape to each child and a CookingFrostingBagManager to the sibling FrostingBags, then
 * selects one shape at random, so AddCookingShapesScripts must run first. Shapes call back here to
 * grow the last cookie, apply its dough effect, sack the dough by cookie count and ask whether any
 * shape or bag is busy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CookingShapeManager : MonoBehaviour
{
    private Transform myTransform;
    private GameObject myGameObject;
    /// <summary>
    /// Filled by CookingShape.SendState, so a shape appears here only once its state has changed.
    /// </summary>
    public Dictionary<GameObject, string> shapes;
    public List<GameObject> cookies;
    public Transform choosenShapePosition;
    public CookingDough dough;
    public CookingFrostingBagManager cfbm;

    private void Awake()
    {
        this.myTransform = transform;
        this.myGameObject = gameObject;
        this.shapes = new Dictionary<GameObject, string>();
        this.cookies = new List<GameObject>();
        this.choosenShapePosition = GameObject.Find("ChoosenShapePosition").transform;
        this.cfbm = this.myTransform.parent.FindChild("FrostingBags").gameObject.AddComponent<CookingFrostingBagManager>();
        this.cfbm.csm = this;
        this.AddCookingShapesScripts();
        this.RandomlyChooseOneOfTheShapes();
    }

    private void RandomlyChooseOneOfTheShapes()
    {
        CookingShape[] children = this.myGameObject.GetComponentsInChildren<CookingShape>();
        List<CookingShape> list = new List<CookingShape>();
        foreach (CookingShape shape in children)
        {
            // The manager object and the chosen-position marker are skipped in case they carry a
            // CookingShape.
            if (shape.gameObject != this.myGameObject && shape.transform != this.choosenShapePosition)
            {
                list.Add(shape);
            }
        }
        CookingShape chosen = list[UnityEngine.Random.Range(0, list.Count)];
        chosen.SelectAsChoosen();
    }

    private void AddCookingShapesScripts()
    {
        for (int i = 0; i < this.myTransform.GetChildCount(); i++)
        {
            this.myTransform.GetChild(i).gameObject.AddComponent<CookingShape>();
        }
    }

    public void ShrinkDoughAndGrowCookie()
    {
        // The dough shrinks only on frames where the last cookie actually grew.
        if (this.cookies[this.cookies.Count - 1].GetComponent<CookingCookie>().Grow() && (this.dough != null))
        {
            this.dough.Shrink();
        }
    }

    public void DoughieEffectOnLastCookie()
    {
        this.cookies[this.cookies.Count - 1].GetComponent<CookingCookie>().DoughieEffect();
    }

    public void PreSackDough()
    {
        if (this.dough != null)
        {
            // Counts the dough piece being dragged, which is not in cookies yet.
            this.dough.Sack(this.cookies.Count + 1);
        }
    }

    public void SackDough()
    {
        if (this.dough != null)
        {
            this.dough.Sack(this.cookies.Count);
        }
    }

    public bool CanHavePermissionToInteract()
    {
        bool permitted = true;
        foreach (KeyValuePair<GameObject, string> pair in this.shapes)
        {
            // Any entry in another state, whether in shapes or in the frosting bag map, denies
            // permission; empty maps permit.
            if (!pair.Value.Equals("chooseAble") && !pair.Value.Equals("notInUse"))
            {
                permitted = false;
            }
        }
        foreach (KeyValuePair<GameObject, string> pair in this.cfbm.frostingBags)
        {
            if (!pair.Value.Equals("chooseAble") && !pair.Value.Equals("notInUse"))
            {
                permitted = false;
            }
        }
        return permitted;
    }

    private void Update()
    {
    }
}
