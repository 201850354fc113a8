/*
 * A cookie cutter shape driven by a string state: chooseAble, choosen or doughDragg. Each state is
 * polled every frame by its own input method and mirrored into the manager's shapes map by
 * SendState. A chosen shape stamps cookies when the tray is pressed, hands over to another shape
 * or frosting bag when one of those is pressed, and starts dragging a dough piece when the dough
 * is pressed. Cookies are kept in the manager's list and counted on the next-stage button, and the
 * first cookie makes that button ready for the oven.
 */
using System;
using System.Collections;
using UnityEngine;

public class CookingShape : MonoBehaviour
{
    private string state = "chooseAble";
    private GameObject myGameObject;
    private Transform myTransform;
    private Vector3 originalPosition;
    private Vector3 inputPosition;
    private CookingShapeManager csm;
    private GameObject tray;
    /// <summary>
    /// clickLean latches a stamp or drag in progress; touchlean makes the choosen-state raycast run
    /// only once per press.
    /// </summary>
    private bool clickLean;
    private GameObject doughPiece;
    private CookingNextStageButton cnsb;
    private Vector3 doughPosition;
    private bool touchlean;

    private void Awake()
    {
        this.myGameObject = gameObject;
        this.myTransform = transform;
        this.tray = GameObject.Find("Tray").gameObject;
        // Needs a CookingShapeManager on the parent, which adds this component to each of its
        // children.
        this.csm = this.myTransform.parent.gameObject.GetComponent<CookingShapeManager>();
        this.originalPosition = this.myTransform.position;
        this.cnsb = GameObject.Find("NextStageButton").GetComponent<CookingNextStageButton>();
    }

    private void Start()
    {
        this.myGameObject.AddComponent<BoxCollider>();
    }

    /// <summary>
    /// Any state other than chooseAble or doughDragg runs the choosen logic.
    /// </summary>
    private void Update()
    {
        if (this.state.Equals("chooseAble"))
        {
            this.InputLogicChooseAble();
        }
        else if (this.state.Equals("doughDragg"))
        {
            this.InputLogicDoughDragg();
        }
        else
        {
            this.InputLogicChoosen();
        }
    }

    private void InputLogicChooseAble()
    {
        if (Input.GetMouseButton(0))
        {
            if (Input.touches.Length == 0)
            {
                this.inputPosition = Input.mousePosition;
            }
            else
            {
                this.inputPosition = Input.touches[0].position;
            }
            RaycastHit hit;
            // Takes the click only when no shape or frosting bag is in a state other than
            // chooseAble or notInUse. Once a shape is chosen, switching goes through
            // InputLogicChoosen instead.
            if ((Physics.Raycast(UnityEngine.Camera.main.ScreenPointToRay(this.inputPosition), out hit, 1000f) && hit.collider.transform.IsChildOf(this.myTransform)) && this.csm.CanHavePermissionToInteract())
            {
                this.MakeChoosen();
                this.GoToChoosenShapePosition();
            }
        }
    }

    private void TurnCookies(bool boolean)
    {
        foreach (GameObject cookie in this.csm.cookies)
        {
            cookie.GetComponentInChildren<Collider>().enabled = boolean;
        }
    }

    private void InputLogicChoosen()
    {
        if (Input.GetMouseButton(0))
        {
            if (!this.touchlean)
            {
                // Cookie colliders are switched off for the raycast so that a press over a stamped
                // cookie passes it and can hit the tray, a shape, a bag or the dough. They are
                // switched back on afterwards.
                this.TurnCookies(false);
                if (Input.touches.Length == 0)
                {
                    this.inputPosition = Input.mousePosition;
                }
                else
                {
                    this.inputPosition = Input.touches[0].position;
                }
                RaycastHit hit;
                if (Physics.Raycast(UnityEngine.Camera.main.ScreenPointToRay(this.inputPosition), out hit, 1000f))
                {
                    // A sibling shape was pressed: this shape returns to its own spot and the
                    // pressed one takes the chosen slot.
                    if (hit.collider.transform.IsChildOf(this.myTransform.parent) && (hit.collider.gameObject != this.myGameObject))
                    {
                        this.MakeChooseAble();
                        hit.collider.gameObject.GetComponent<CookingShape>().MakeChoosen();
                        hit.collider.gameObject.GetComponent<CookingShape>().GoToChoosenShapePosition();
                        this.GoToOriginalposition();
                    }
                    else if (hit.collider.transform.IsChildOf(this.tray.transform))
                    {
                        if (!this.clickLean)
                        {
                            // At most 7 cookies are stamped. The prefab name is this object's name
                            // with Shape removed, so Shape3 loads Cooking/Shapes/Cookie03.
                            if (this.csm.cookies.Count < 7)
                            {
                                this.csm.dough.GetComponent<CookingDough>().PlaySound(1, 1.1f);
                                this.clickLean = true;
                                this.csm.cookies.Add(UnityEngine.Object.Instantiate(Resources.Load("Cooking/Shapes/Cookie0" + this.myGameObject.name.Replace("Shape", string.Empty)) as GameObject) as GameObject);
                                CookingCookie cookie = this.csm.cookies[this.csm.cookies.Count - 1].gameObject.AddComponent<CookingCookie>();
                                Vector3 position = UnityEngine.Camera.main.ScreenToWorldPoint(this.inputPosition);
                                // The cookie keeps its prefab z and takes the x and y of the press
                                // point.
                                position.z = cookie.transform.position.z;
                                cookie.transform.position = position;
                                // Only the first cookie readies the button for the oven.
                                if (this.cnsb.amountOfCookies == 0)
                                {
                                    this.MakeNextStageButtonReadyForOven();
                                }
                                this.cnsb.amountOfCookies += 1;
                            }
                        }
                    }
                    else if (hit.collider.transform.IsChildOf(this.csm.cfbm.transform))
                    {
                        this.MakeChooseAble();
                        hit.collider.gameObject.GetComponent<CookingFrostingBag>().MakeChoosen();
                        hit.collider.gameObject.GetComponent<CookingFrostingBag>().GoToChoosenShapePosition();
                        this.GoToOriginalposition();
                    }
                    else if (hit.collider.transform.IsChildOf(this.csm.dough.transform))
                    {
                        this.MakeDoughDragg();
                        this.csm.dough.GetComponent<CookingDough>().PlaySound(1, 1.1f);
                    }
                }
                // Set after the first frame of a press, so the block above runs once until the
                // button is released.
                this.touchlean = true;
            }
            this.TurnCookies(true);
            // While the press is held after a stamp, the last cookie grows and the dough shrinks
            // each frame through the manager.
            if (this.clickLean)
            {
                this.TurnCookies(false);
                this.Dough();
                this.TurnCookies(true);
            }
        }
        else
        {
            if (this.touchlean)
            {
                this.touchlean = false;
            }
            // On release after a stamp, the last cookie gets its dough effect and the dough is
            // sacked by the cookie count.
            if (this.clickLean)
            {
                this.clickLean = false;
                this.csm.DoughieEffectOnLastCookie();
                this.csm.SackDough();
            }
        }
    }

    private void InputLogicDoughDragg()
    {
        if (Input.GetMouseButton(0))
        {
            this.clickLean = true;
            if (Input.touches.Length == 0)
            {
                this.inputPosition = Input.mousePosition;
            }
            else
            {
                this.inputPosition = Input.touches[0].position;
            }
            // The piece follows the pointer at camera z + 2, and cookieLock stays set on the
            // button until release.
            this.doughPosition = this.inputPosition;
            Vector3 position = UnityEngine.Camera.main.ScreenToWorldPoint(this.doughPosition);
            position.z = UnityEngine.Camera.main.transform.position.z + 2f;
            this.doughPiece.transform.position = position;
            this.cnsb.cookieLock = true;
        }
        else if (this.clickLean)
        {
            this.TurnCookies(false);
            RaycastHit hit;
            if (Physics.Raycast(UnityEngine.Camera.main.ScreenPointToRay(this.inputPosition), out hit, 1000f))
            {
                // Dropping on the tray turns the piece into a counted cookie with its colliders
                // off. Dropping anywhere else strips its CookingCookie.
                if (hit.collider.transform.IsChildOf(this.tray.transform))
                {
                    this.csm.cookies.Add(this.doughPiece);
                    this.csm.DoughieEffectOnLastCookie();
                    this.doughPiece.GetComponent<CookingCookie>().SetPositionDependentOnScale();
                    Collider[] colliders = this.doughPiece.GetComponentsInChildren<Collider>();
                    for (int i = 0; i < colliders.Length; i++)
                    {
                        colliders[i].enabled = false;
                    }
                    if (this.cnsb.amountOfCookies == 0)
                    {
                        this.MakeNextStageButtonReadyForOven();
                    }
                    this.cnsb.amountOfCookies += 1;
                    this.csm.dough.GetComponent<CookingDough>().PlaySound(1, 1.1f);
                }
                else
                {
                    // DestroyImmediate is used rather than Destroy so that the GetComponent check
                    // below already sees the component gone in this frame.
                    UnityEngine.Object.DestroyImmediate(this.doughPiece.GetComponent<CookingCookie>());
                }
            }
            else
            {
                UnityEngine.Object.DestroyImmediate(this.doughPiece.GetComponent<CookingCookie>());
            }
            this.TurnCookies(true);
            this.clickLean = false;
            // A piece without CookingCookie was not placed, so it gets
            // CookingDoughPieceReturnToDough with the dough and manager. A placed piece is simply
            // forgotten here.
            if (this.doughPiece.GetComponent<CookingCookie>() == null)
            {
                CookingDoughPieceReturnToDough dough = this.doughPiece.AddComponent<CookingDoughPieceReturnToDough>();
                dough.dough = this.csm.dough.transform;
                dough.csm = this.csm;
            }
            else
            {
                this.doughPiece = null;
            }
            this.MakeChoosen();
            this.cnsb.cookieLock = false;
        }
    }

    private void MakeNextStageButtonReadyForOven()
    {
        this.cnsb.MakeReadyForOven();
    }

    private void MakeDoughDragg()
    {
        this.state = "doughDragg";
        this.doughPiece = UnityEngine.Object.Instantiate(Resources.Load("Cooking/Shapes/Cookie0" + this.myGameObject.name.Replace("Shape", string.Empty)) as GameObject) as GameObject;
        CookingCookie cookie = this.doughPiece.AddComponent<CookingCookie>();
        Collider[] colliders = this.doughPiece.GetComponentsInChildren<Collider>();
        cookie.DoughieEffect();
        // PreSackDough passes count + 1 because this piece is not in the cookie list yet.
        this.csm.PreSackDough();
        for (int i = 0; i < colliders.Length; i++)
        {
            colliders[i].enabled = false;
        }
    }

    public void SelectAsChoosen()
    {
        this.MakeChoosen();
        this.GoToChoosenShapePosition();
    }

    private void Dough()
    {
        this.csm.ShrinkDoughAndGrowCookie();
    }

    public void MakeChoosen()
    {
        // EnableColliderNextFrame switches this shape's collider off at the end of the frame, so a
        // chosen shape stops catching raycasts. MakeChooseAble turns the collider back on.
        StartCoroutine(this.EnableColliderNextFrame());
        this.state = "choosen";
        this.SendState();
    }

    private void MakeChooseAble()
    {
        this.myGameObject.GetComponent<Collider>().enabled = true;
        this.state = "chooseAble";
        this.SendState();
    }

    private IEnumerator EnableColliderNextFrame()
    {
        yield return new WaitForEndOfFrame();
        this.myGameObject.GetComponent<Collider>().enabled = false;
    }

    public void GoToChoosenShapePosition()
    {
        // Both move methods shift z by -100 before a 0.35 s ease-in-out-sine tween to the target.
        this.myTransform.Translate(0f, 0f, -100f);
        iTween.MoveTo(this.myGameObject, iTween.Hash(new object[] { "x", this.csm.choosenShapePosition.position.x, "y", this.csm.choosenShapePosition.position.y, "z", this.csm.choosenShapePosition.position.z, "time", 0.35f, "easetype", iTween.EaseType.easeInOutSine }));
    }

    public void GoToOriginalposition()
    {
        this.myTransform.Translate(0f, 0f, -100f);
        iTween.MoveTo(this.myGameObject, iTween.Hash(new object[] { "x", this.originalPosition.x, "y", this.originalPosition.y, "z", this.originalPosition.z, "time", 0.35f, "easetype", iTween.EaseType.easeInOutSine }));
    }

    private void SendState()
    {
        // Adds or overwrites this shape's entry, which CanHavePermissionToInteract reads.
        this.csm.shapes[this.myGameObject] = this.state;
    }
}
