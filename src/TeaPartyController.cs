/*
 * Runs the tea-party scene. Awake finds the scene objects, attaches grab behaviours and character
 * consumer components, and subscribes to touch events, while Start fills the plate and begins the
 * intro. A touch that begins on the cover opens it, and a touch on a Grabby grabs it and records
 * it per finger in _heldObjects. Moved and stationary touches then drag the held item, feed it to
 * a character, or pour into a cup, and ended or canceled touches release it. plateContentCount is
 * shared by the create methods, which add to it, and ReducePlateContentCount, which subtracts from
 * it and refills the plate or ends when it reaches zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class TeaPartyController : MonoBehaviour
{
    public static readonly string DYNAMIC_OBJECTS_NAME = "_dynamicObjects";
    public static readonly string COFFEE_POT = "CoffeePot";
    public static readonly string LEMONADE_JUG = "LemonadeJug";
    public static readonly string PLATE_COVER = "PlateCover";
    public static readonly string CUP_TOMMY = "CupTommy";
    public static readonly string CUP_PIPPI = "CupPippi";
    public static readonly string CUP_ANNIKA = "CupAnnika";
    public static readonly string CUP_FULL_NAME = "Full";
    public static readonly string CUP_CONTAINER_NAME = "Content";

    public static readonly string COFFEE_POT_POURING_ANIMATION = "CoffeePotPouring";
    public static readonly string COFFEE_POT_POURING_LIQUID_ANIMATION = "PouringAnimCoffeeSprite";
    public static readonly string LEMONADE_JUG_POURING_ANIMATION = "LemonadeJugPouring";
    public static readonly string LEMONADE_JUG_POURING_LIQUID_ANIMATION = "PouringAnimLemonadeSprite";
    public static readonly string CONTENT_LEMONADE_ANIMATION = "LemonadeContent";
    public static readonly string FULL_COFFEE_ANIMATION = "CupFullCofee";
    public static readonly string FULL_LEMONADE_ANIMATION = "CupFullLemonade";

    /// <summary>
    /// Awake moves the jug and pot to this depth, so both sit at a fixed z regardless of their
    /// placement in the scene.
    /// </summary>
    const float Z_FOR_GRABBED_OBJECTS = -2000f;

    /// <summary>
    /// Set from the main camera's far clip plane in Awake and used as the length of every world
    /// raycast from a dragged item.
    /// </summary>
    static float GRABBY_RAYCAST_DEPT;

    //Private GameObject references
    GameObject _objectsParent;
    GameObject _jug;
    GameObject _pot;
    GameObject _plateCover;
    GameObject _cupPippi;
    GameObject _cupTommy;
    GameObject _cupAnnika;
    GameObject _tableCloth;
    GameObject _tableClothTop;
    GameObject _tableClothBottom;
    
	TP_Pippi _pippiConsumer;

    GameObject _pippi;
    GameObject _tommy;
    GameObject _annika;
    GameObject _nillson;
    GameObject _gubben;
    List<Consumer> consumerList;

    //Private references
    Dictionary<int, GameObject> _heldObjects = new Dictionary<int, GameObject>();
    Transform _cookieParent;

    //Consts
    public const int FINGERS_SUPPORTED = 10;
    /// <summary>
    /// These caps limit how many items of each kind one plate fill shows.
    /// </summary>
    int _maxCookiesToShow = 15;
    int _maxCandiesToShow = 15;
    int _maxPancakesToShow = 15;

    /// <summary>
    /// RandomPlatePosition offsets each item from _plateMiddle into the quadrant that _directions
    /// gives, at most this far along each axis.
    /// </summary>
    float _maxPlateItemRadius = 50;
    Vector3 _plateMiddle = new Vector3(0, -135, -400);
    Vector2[] _directions = { new Vector2(1, 1), new Vector2(-1, 1), new Vector2(-1, -1), new Vector2(1, -1) };

    Material[] _tableCloths;
    /// <summary>
    /// Starts at 0 and is incremented before use, so the first tap on the cloth shows index 1.
    /// </summary>
    int _tableClothMaterialIndex;

    /// <summary>
    /// Running count of items on the plate. The refill in ReducePlateContentCount starts once this
    /// drops to zero or below.
    /// </summary>
    public int plateContentCount;

    /// <summary>
    /// Guards against starting a second cover coroutine while one is running.
    /// </summary>
    bool _coverIsMoving;

    void Awake()
    {
        GRABBY_RAYCAST_DEPT = Camera.main.farClipPlane;
    
        GameObject dynamicObjs = GameObject.Find(DYNAMIC_OBJECTS_NAME);
        _jug = dynamicObjs.transform.FindChild(LEMONADE_JUG).gameObject;
        _jug.transform.position = new Vector3(_jug.transform.position.x, _jug.transform.position.y, Z_FOR_GRABBED_OBJECTS);
        _jug.transform.parent = dynamicObjs.transform;

        _jug.AddComponent<PouringGrabby>();

        _pot = dynamicObjs.transform.FindChild(COFFEE_POT).gameObject;
        _pot.transform.position = new Vector3(_pot.transform.position.x, _pot.transform.position.y, Z_FOR_GRABBED_OBJECTS);
        _pot.transform.parent = dynamicObjs.transform;

        _pot.AddComponent<PouringGrabby>();

        _cupPippi = dynamicObjs.transform.FindChild(CUP_PIPPI).gameObject;
        _cupPippi.AddComponent<ContainerGrabby>();

        _cupTommy = dynamicObjs.transform.FindChild(CUP_TOMMY).gameObject;
        _cupTommy.AddComponent<ContainerGrabby>();

        _cupAnnika = dynamicObjs.transform.FindChild(CUP_ANNIKA).gameObject;
        _cupAnnika.AddComponent<ContainerGrabby>();

        _plateCover = dynamicObjs.transform.FindChild(PLATE_COVER).gameObject;

        _tableCloth = GameObject.Find("TableCloth").gameObject;
        _tableClothTop = GameObject.Find("TableClothTop").gameObject;
        _tableClothBottom = GameObject.Find("TableClothBottom").gameObject;

        // Index 0 loads "TableCloth1" and index 1 loads "TableCloth0". With the index starting at
        // 0, the first tap therefore applies "TableCloth0".
        _tableCloths = new Material[7];
        _tableCloths[0] = Resources.Load("TableCloth1") as Material;
        _tableCloths[1] = Resources.Load("TableCloth0") as Material;
        _tableCloths[2] = Resources.Load("TableCloth2") as Material;
        _tableCloths[3] = Resources.Load("TableCloth3") as Material;
        _tableCloths[4] = Resources.Load("TableCloth4") as Material;
        _tableCloths[5] = Resources.Load("TableCloth5") as Material;
        _tableCloths[6] = Resources.Load("TableCloth6") as Material;

        // Every character is added to consumerList so that all of them react together when the
        // plate opens. _pippiConsumer is also kept on its own because it drives the intro and the
        // speeches.
        consumerList = new List<Consumer>();
        _pippi = GameObject.Find("Characters").transform.FindChild("Pippi").gameObject;
        _pippiConsumer = _pippi.AddComponent<TP_Pippi>();
        consumerList.Add(_pippiConsumer);
        _tommy = GameObject.Find("Characters").transform.FindChild("Tommy").gameObject;
        consumerList.Add(_tommy.AddComponent<TP_Tommy>());
        _annika = GameObject.Find("Characters").transform.FindChild("Annika").gameObject;
        consumerList.Add(_annika.AddComponent<TP_Annika>());
        _nillson = GameObject.Find("Characters").transform.FindChild("HerrN").gameObject;
        consumerList.Add(_nillson.AddComponent<TP_Nilsson>());
        _gubben = GameObject.Find("Characters").transform.FindChild("LillaG").gameObject;
        consumerList.Add(_gubben.AddComponent<TP_Gubben>());
        // All plate items are parented under this new empty object.
        _cookieParent = new GameObject("_cookieParent").transform;

        // These subscriptions are removed in OnDestroy so the TouchManager singleton stops calling
        // this controller once it is gone.
        TouchManager.Instance.BeganTouchEvent += OnBeganTouch;
        TouchManager.Instance.EndedTouchEvent += OnEndedTouch;
        TouchManager.Instance.MovedTouchEvent += OnMovedTouch;
        TouchManager.Instance.CanceledTouchEvent += OnCanceledTouch;
        TouchManager.Instance.StationaryTouchEvent += OnStationaryTouch;

        AddDecorations();
    }

    void AddDecorations()
    {
        // Birthday is checked first, so if both checks are true only the birthday decorations
        // appear.
        if (Settings.IsBirthday())
        {
            Instantiate(Resources.Load("BirthdayDecorations"));
        }
        else if (Settings.IsChristmasDay())
        {
            Instantiate(Resources.Load("ChristmasDecorations"));
        }
    }

    void Start()
    {
        // The order matters: candies and pancakes offset their z by the current plateContentCount,
        // so they stack after the cookies already counted.
        CreateCookies();
        CreateCandies();
        CreatePancakes();
        
		_pippiConsumer.StartIntro(this);
    }

    public void OpenCover()
    {
        //This function only does something if the cover is not already moving.
        if (!_coverIsMoving)
        {
            StartCoroutine(OpenCoverCoroutine());
        }
    }

   
    IEnumerator OpenCoverCoroutine()
    {
	    // The flag is set and the cover collider disabled before the animation, so the cover
	    // cannot be tapped again meanwhile. This routine never re-enables the collider.
	    _coverIsMoving = true;
        _plateCover.collider.enabled = false;
        _plateCover.animation.Play();

        yield return new WaitForSeconds(1.8f);
        // With an empty plate the characters do not react, and a dedicated speech plays instead.
        if(plateContentCount > 0)
        {
            foreach (Consumer consumer in consumerList)
            {
                // All characters enter Reacting together and go back to Idle after 1.5 s.
                consumer.consumerState = ConsumerState.Reacting;
                consumer.HappyReaction();
            }

            yield return new WaitForSeconds(1.5f);

            foreach (Consumer consumer in consumerList)
            {
                consumer.consumerState = ConsumerState.Idle;
            }
			
			_pippiConsumer.StartIntructing();
        }
		else
		{
			_pippiConsumer.StartEmptyPlateSpeech();
		}

        _coverIsMoving = false;
    }

    IEnumerator RefillPlateRoutine()
    {
        _coverIsMoving = true;
        _plateCover.collider.enabled = false;
        // The wait uses the close clip's own length, so new items are created only once the cover
        // has shut.
        float waitTime = _plateCover.animation.GetClip("ClosePlateCover").length;
        _plateCover.animation.Play("ClosePlateCover");
        yield return new WaitForSeconds(waitTime);

        // plateContentCount is zero or below when this routine starts, so the create methods count
        // up from there.
        CreateCookies();
        CreateCandies();
        CreatePancakes();

        _plateCover.animation.Play("OpenPlateCover");
        yield return new WaitForSeconds(1.8f);

        if (plateContentCount > 0)
        {
            foreach (Consumer consumer in consumerList)
            {
                consumer.consumerState = ConsumerState.Reacting;
                consumer.HappyReaction();
            }

            yield return new WaitForSeconds(1.5f);

            foreach (Consumer consumer in consumerList)
            {
                consumer.consumerState = ConsumerState.Idle;
            }
        }

        _coverIsMoving = false;
    }

    void OnBeganTouch(GenericTouch[] touches)
    {
        for (int i = 0; i < touches.Length; i++)
        {
            // Only touches in the Began phase are considered, even though the whole touch array is
            // passed in.
            if (touches[i].phase.Equals(TouchPhase.Began))
            {
                int fingerId = touches[i].fingerId;

                //Check if you touch an object
                GameObject objectHit = RaycastMagic.Instance.RaycastScene(touches[i]);
                if (objectHit != null)
                {
                    // Tapping the cover silences the current sound and speech before opening it.
                    if (objectHit == _plateCover)
                    {
                        GameController.StopSound();
						_pippiConsumer.StopSpeaking();
                        OpenCover();
                    }
                    else
                    {
                        Grabby grabby = objectHit.GetComponent<Grabby>();
                        if (grabby != null)
                        {
                            // Whatever GrabObject returns is stored as the held object for this
                            // finger. A grab replaces any earlier entry for the same finger.
                            _heldObjects[fingerId] = grabby.GrabObject(touches[i]);
                        }
                        else if (objectHit == _tableCloth)
                        {
                            ChangeTableCloth();
                        }
                    }
                }
            }
        }
    }

    void OnEndedTouch(GenericTouch[] touches)
    {
        for (int i = 0; i < touches.Length; i++)
        {
            int fingerId = touches[i].fingerId;
            // TryGetValue overwrites this initial value with null when the finger has no entry, so
            // the null check below also covers fingers that never grabbed anything.
            GameObject outObject = transform.gameObject;
            _heldObjects.TryGetValue(fingerId, out outObject);
            if (touches[i].phase.Equals(TouchPhase.Ended) && outObject != null)
            {
                Grabby grabby = _heldObjects[fingerId].GetComponent<Grabby>();
                if (grabby != null)
                {
                    grabby.ReleaseObject();
                }
                // The entry is kept but set to null, so later move and stationary events for this
                // finger are ignored.
                _heldObjects[fingerId] = null;
            }
        }
    }

    void OnMovedTouch(GenericTouch[] touches)
    {
        for (int i = 0; i < touches.Length; i++)
        {
            int fingerId = touches[i].fingerId;
            GameObject heldObject;
            // The event is handled only if this finger holds a non-null object.
            if (touches[i].phase == TouchPhase.Moved && _heldObjects.TryGetValue(fingerId, out heldObject) && heldObject != null)
            {
                Grabby grabby = _heldObjects[fingerId].GetComponent<Grabby>();
                DoMoveAndStationaryLogic(touches[i], grabby, fingerId);
            }
        }
    }

    void OnStationaryTouch(GenericTouch[] touches)
    {
        for (int i = 0; i < touches.Length; i++)
        {
            int fingerId = touches[i].fingerId;
            GameObject heldObject;
            if (touches[i].phase == TouchPhase.Stationary && _heldObjects.TryGetValue(fingerId, out heldObject) && heldObject != null)
            {
                Grabby grabby = _heldObjects[fingerId].GetComponent<Grabby>();
                DoMoveAndStationaryLogic(touches[i], grabby, fingerId);
            }
        }
    }

    /// <summary>
    /// hasBeenHandled stays true when the dragged item should simply follow the touch. It turns
    /// false when a consumer accepts the item, which also clears the finger's entry, and while
    /// pouring, which keeps the jug or pot still. Example: a dragged cookie over a character whose
    /// Eat returns true is no longer moved or held.
    /// </summary>
    void DoMoveAndStationaryLogic(GenericTouch touch, Grabby grabby, int fingerId)
    {
        bool hasBeenHandled = true;

        if (grabby is BakeryGrabby)
        {
            // The ray starts at the touch point in world space and goes along +z for the camera's
            // far clip distance.
            GameObject hit = RaycastMagic.Instance.RaycastWorld(grabby.GetTouchPointAsWorldPoint(touch), Vector3.forward, GRABBY_RAYCAST_DEPT);

            if (hit != null)
            {
                Consumer consumer = hit.GetComponent<Consumer>();
                if (consumer != null)
                {
                    if (consumer.Eat((BakeryGrabby)grabby, this))
                    {
                        _heldObjects[fingerId] = null;
                        hasBeenHandled = false;
                    }
                }
            }

        }
        else if (grabby is ContainerGrabby)
        {
            GameObject hit = RaycastMagic.Instance.RaycastWorld(grabby.GetTouchPointAsWorldPoint(touch), Vector3.forward, GRABBY_RAYCAST_DEPT);

            if (hit != null)
            {
                Consumer consumer = hit.GetComponent<Consumer>();
                if (consumer != null)
                {
                    if (consumer.Drink((ContainerGrabby)grabby))
                    {
                        _heldObjects[fingerId] = null;
                        hasBeenHandled = false;
                    }
                }
            }
        }
        else if (grabby is PouringGrabby)
        {
            PouringGrabby pouringGrabby = ((PouringGrabby)grabby);
            // Pouring objects cast from their pour point, not from the touch point, so the spout
            // rather than the finger must be over a cup.
            GameObject hit = RaycastMagic.Instance.RaycastWorld(pouringGrabby.GetTouchPointWithPourPointOffsetAsWorldPoint(touch), Vector3.forward, GRABBY_RAYCAST_DEPT);
            Grabby hitGrabby = hit == null ? null : hit.GetComponent<Grabby>();

            // Pouring starts only over an object carrying a ContainerGrabby. Over anything else,
            // or over nothing, pouring stops and the vessel follows the touch again.
            if (hit != null && hitGrabby != null && hitGrabby is ContainerGrabby)
            {
                pouringGrabby.StartPouring(hit, touch);
                hasBeenHandled = false;
            }
            else
            {
                pouringGrabby.StopPouring();
            }
        }

        if (hasBeenHandled)
        {
            grabby.MoveWithTouchOffset(touch);
        }
    }

    /// <summary>
    /// A cancel releases the held object just as an ended touch does.
    /// </summary>
    void OnCanceledTouch(GenericTouch[] touches)
    {
        Debug.Log("Cancel touch");
        for (int i = 0; i < touches.Length; i++)
        {
            int fingerId = touches[i].fingerId;
            if (touches[i].phase == TouchPhase.Canceled)
            {
                GameObject heldObject;
                if (_heldObjects.TryGetValue(fingerId, out heldObject) && heldObject != null)
                {
                    Grabby grabby = _heldObjects[fingerId].GetComponent<Grabby>();
                    if (grabby != null)
                    {
                        grabby.ReleaseObject();
                    }
                }
                // This runs even when the finger had no entry, so it adds a null entry for that
                // finger.
                _heldObjects[fingerId] = null;
            }
        }
    }

    /// <summary>
    /// The loop index from 0 to Count - 1 is used as the dictionary key, meaning a finger id.
    /// </summary>
    bool IsAlreadyHeld(GameObject gameObj)
    {
        bool isAlreadyHeld = false;

        for (int i = 0; i < _heldObjects.Count; i++)
        {
            if (_heldObjects[i] == gameObj)
            {
                isAlreadyHeld = true;
                break;
            }
        }

        return isAlreadyHeld;
    }

    /// <summary>
    /// Cycles through the materials and wraps around: from index 6 the increment gives 7, which is
    /// not below the length of 7, so it returns to 0.
    /// </summary>
    void ChangeTableCloth()
    {
        _tableClothMaterialIndex++;

        if (_tableClothMaterialIndex >= _tableCloths.Length)
        {
            _tableClothMaterialIndex = 0;
        }

        _tableClothTop.renderer.material = _tableCloths[_tableClothMaterialIndex];
        _tableClothBottom.renderer.material = _tableCloths[_tableClothMaterialIndex];
    }

    /// <summary>
    /// Shows the last _maxCookiesToShow cookies. With 20 cookies, startIndex is 5 and endIndex 20,
    /// so indices 5 to 19 appear; with 8 cookies, indices 0 to 7 appear.
    /// </summary>
    void CreateCookies()
    {
        int startIndex = Mathf.Max(CookingParser.GetCookieCount() - _maxCookiesToShow, 0);
        int endIndex = Mathf.Clamp(startIndex + _maxCookiesToShow, 0, CookingParser.GetCookieCount());

        int directionIndex = 0;
        int cookieCount = 0;
        for (int i = startIndex; i < endIndex; i++)
        {
            Vector3 pos = RandomPlatePosition(directionIndex);
            Vector3 euler = RandomPlateItemRotation();

            GameObject cookie = CookingParser.GetCookie(i);
            // Replacing "(Clone)" with the cookie's index gives each plate cookie a distinct name.
            cookie.name = cookie.name.Replace("(Clone)", "_" + i);
            // Each later cookie sits 30 units further toward negative z than the one before, so it
            // is layered over the earlier ones.
            pos.z += cookieCount++ * -30;
            cookie.transform.position = pos;
            cookie.transform.rotation = Quaternion.Euler(euler);
            cookie.transform.localScale = cookie.transform.localScale * 0.5f;
            cookie.transform.parent = _cookieParent;

            BakeryGrabby bGrabby = cookie.AddComponent<BakeryGrabby>();
            // Each cookie carries the recipe stored at its own index.
            bGrabby.SetRecepie(CookingParser.GetRecepie(i));

            // A BoxCollider added to the "back" child is used only to read a size and center.
            // These are copied to a collider on the cookie root, and the child collider is then
            // destroyed.
            BoxCollider frontCollider = cookie.transform.FindChild("back").gameObject.AddComponent<BoxCollider>();
            BoxCollider groupBoxCollider = cookie.AddComponent<BoxCollider>();
            groupBoxCollider.size = frontCollider.size;
            groupBoxCollider.center = frontCollider.center;
            Destroy(frontCollider);

            // Items cycle through the four quadrants, so item i lands in quadrant i mod 4.
            directionIndex++;
            if (directionIndex >= _directions.Length)
            {
                directionIndex = 0;
            }
        }

        // plateContentCount accumulates across creators; the refill relies on it reaching zero.
        plateContentCount += cookieCount;
    }

    void CreateCandies()
    {
        // Asks the inventory for at most _maxCandiesToShow candies.
        GameObject[] cookies = Inventory.Instance.GetCandies(_maxCandiesToShow);

        int directionIndex = 0;
        int fakeRecepieCount = 0;
        for (int i = 0; i < cookies.Length; i++)
        {
            Vector3 pos = RandomPlatePosition(directionIndex);
            Vector3 euler = RandomPlateItemRotation();
            // The z layering continues after the items already counted. With 15 cookies counted,
            // the first candy gets 15 * -30 = -450.
            pos.z += (plateContentCount + fakeRecepieCount++) * -30;
            cookies[i].transform.position = pos;
            cookies[i].transform.rotation = Quaternion.Euler(euler);
            cookies[i].transform.localScale = Vector3.one * 0.8F;
            cookies[i].transform.parent = _cookieParent;

            BakeryGrabby bGrabby = cookies[i].AddComponent<BakeryGrabby>();
            // Candies receive a generated recipe instead of one from CookingParser.
            bGrabby.ProduceFakeRecepieForCandy();
            cookies[i].AddComponent<BoxCollider>();

            directionIndex++;
            if (directionIndex >= _directions.Length)
            {
                directionIndex = 0;
            }
        }

        plateContentCount += fakeRecepieCount;
    }

    void CreatePancakes()
    {
        // Pancakes follow the same placement and layering as candies, and start after cookies and
        // candies in z.
        GameObject[] pancakes = Inventory.Instance.GetPancakes(_maxPancakesToShow);

        int directionIndex = 0;
        int fakeRecepieCount = 0;
        for (int i = 0; i < pancakes.Length; i++)
        {
            Vector3 pos = RandomPlatePosition(directionIndex);
            Vector3 euler = RandomPlateItemRotation();
            pos.z += (plateContentCount + fakeRecepieCount++) * -30;
            pancakes[i].transform.position = pos;
            pancakes[i].transform.rotation = Quaternion.Euler(euler);
            pancakes[i].transform.localScale = Vector3.one * 0.8F;
            pancakes[i].transform.parent = _cookieParent;

            BakeryGrabby bGrabby = pancakes[i].AddComponent<BakeryGrabby>();
            bGrabby.ProduceFakeRecepieForPancake();
            pancakes[i].AddComponent<BoxCollider>();

            directionIndex++;
            if (directionIndex >= _directions.Length)
            {
                directionIndex = 0;
            }
        }

        plateContentCount += fakeRecepieCount;
    }

    Vector3 RandomPlatePosition(int directionIndex)
    {
        // Random.Range receives float arguments here, so both bounds are inclusive. With a radius
        // of 50, the x offset is 5 to 50 and the y offset is 4 to 50, with signs taken from the
        // chosen quadrant direction.
        return _plateMiddle + Vector3.right * (UnityEngine.Random.Range(1, _maxPlateItemRadius / 5) * 5 * _directions[directionIndex].x) + Vector3.up * (UnityEngine.Random.Range(1, _maxPlateItemRadius / 4) * 4 * _directions[directionIndex].y);
    }

    Vector3 RandomPlateItemRotation()
    {
        // Tilts each item by up to 10 degrees either way around the z axis.
        return Vector3.forward * UnityEngine.Random.Range(-10f, 10f);
    }

    /// <summary>
    /// Removes one eaten item from the count and destroys it. Cookies are also removed from
    /// CookingParser's store through their CookieData. Once the count reaches zero or below, the
    /// plate is refilled if any treats remain; otherwise the out-of-stuff speech plays.
    /// </summary>
    public void ReducePlateContentCount(BakeryGrabby grabby)
    {
        plateContentCount--;

        if(grabby.consumable.type == ConsumableType.Cookie)
        {
            CookingParser.RemoveCookie(grabby._gameObject.GetComponent<CookieData>()._data);
            Destroy(grabby._gameObject);
        }
        else
        {
            Destroy(grabby.gameObject);
        }
        

        if (plateContentCount <= 0)
        {
            if (HasMoreTreats())
            {
                StartCoroutine(RefillPlateRoutine());
            }
            else
            {
                _pippiConsumer.OutOfStuffSpeech();
            }
        }
    }

    bool HasMoreTreats()
    {
        // True if any cookie, candy or pancake is left in the stores.
        return CookingParser.GetCookieCount() > 0 || Inventory.Instance.nrofCandies > 0 || Inventory.Instance.nrofPancakes > 0;
    }

    void OnDestroy()
    {
        TouchManager.Instance.BeganTouchEvent -= OnBeganTouch;
        TouchManager.Instance.EndedTouchEvent -= OnEndedTouch;
        TouchManager.Instance.MovedTouchEvent -= OnMovedTouch;
        TouchManager.Instance.CanceledTouchEvent -= OnCanceledTouch;
        TouchManager.Instance.StationaryTouchEvent -= OnStationaryTouch;

        _jug = null;
        _pot = null;
        _plateCover = null;
        _cupPippi = null;
        _cupTommy = null;
        _cupAnnika = null;

        _cookieParent = null;
    }
}
