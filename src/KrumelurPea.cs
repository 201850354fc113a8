/*
 * Lets the player drag one pea with the mouse and drop it on a character. Update raycasts once per
 * press to decide whether this pea is picked, then eases it toward the pointer while the button is
 * held. On release it raycasts again for an object whose name contains one of three character
 * names. A hit tweens the pea to that object's first child, plays the eating animation and
 * destroys both objects; a miss tweens the pea back to its start. LerpToCameraMouth is a separate
 * path that spins and grows the pea toward the camera and then starts the outro.
 */
using UnityEngine;

public class KrumelurPea : MonoBehaviour {

    private Transform myTransform;
    private GameObject myGameObject;
    private Vector3 originalPosition;
    private Vector3 originalScale;
    private bool clicklean;
    private bool isPicked;
    private bool rotateToCameraMouth;
    private Vector3 latestPosition;
    private Vector3 characterPosition;
    private string characterName;
    private GameObject characterGo;

	// Use this for initialization
	void Awake () 
    {
        myTransform = transform;
        myGameObject = gameObject;
        // Captured in Awake, so the return position is wherever the pea sat when the component was
        // added.
        originalPosition = myTransform.position;
        originalScale = myTransform.localScale;


        BoxCollider b = myGameObject.AddComponent<BoxCollider>();
        
        // Doubling the collider's size makes the clickable area larger than the pea's own bounds.
        b.size *= 2;

	}

    private void LerpToOriginalPosition()
    {
	    // iTween calls the method named in onComplete on this object when the tween ends.
	    iTween.MoveTo(myGameObject, iTween.Hash("x", originalPosition.x, "y", originalPosition.y, "z", originalPosition.z, 
                                "time", 0.35f, "easetype", iTween.EaseType.easeOutSine, "onComplete", "ReturnedToOriginalPosition"));
    }

    private void ReturnedToOriginalPosition()
    {
        //back to original position ==> nothing happens.
    }

    public void LerpToCameraMouth()
    {
        // While this is set, Update spins the pea every frame until it is destroyed.
        rotateToCameraMouth = true;
        Destroy(myGameObject.GetComponent<BoxCollider>());
        // The target sits 250 units below the camera in y. The scale reaches twentyfold in 2.04
        // seconds, before the 2.35-second move ends.
        iTween.MoveTo(myGameObject, iTween.Hash("x", Camera.main.transform.position.x, "y", Camera.main.transform.position.y-250, "z", Camera.main.transform.position.z,
                                "time", 2.35f, "easetype", iTween.EaseType.easeOutSine, "onComplete", "EatPiller"));
        iTween.ScaleTo(myGameObject, iTween.Hash("x", originalScale.x * 20, "y", originalScale.y * 20, "z", originalScale.z * 20,
                                "time", 2.04f, "easetype", iTween.EaseType.linear));
    }

    private void LerpToCharacterMouth()
    {
        // Removing the collider stops later raycasts from picking or hitting this pea during the
        // move.
        Destroy(myGameObject.GetComponent<BoxCollider>());
        iTween.MoveTo(myGameObject, iTween.Hash("x", characterPosition.x, "y", characterPosition.y, "z", characterPosition.z,
                                "time", 0.35f, "easetype", iTween.EaseType.easeOutSine, "onComplete", "EatPillerCharacter"));
    }

    void EatPillerCharacter()
    {
        // KrumelurMain is looked up on the main camera at call time, and characterName is the full
        // name of the hit object.
        Camera.main.gameObject.GetComponent<KrumelurMain>().kam.PlayEatingAnimation(characterName);
        Destroy(characterGo);
        // Both the character object and this pea are removed once the eating animation is started.
        Destroy(gameObject);
    }

    void EatPiller()
    {
        Camera.main.gameObject.GetComponent<KrumelurMain>().StartOutro();
        Destroy(myGameObject);
    }

	// Update is called once per frame
	void Update () 
    {

        // Spins about z at about 200 degrees per second, using smoothed frame time.
        if (rotateToCameraMouth) myTransform.Rotate(new Vector3(0, 0, (Time.smoothDeltaTime*200)));
        if (Input.GetMouseButton(0))
        {
            latestPosition = Input.mousePosition;
            // clicklean latches for the whole press, so the pick raycast runs only on the first
            // frame the button is down. Pressing beside the pea and then dragging onto it does not
            // pick it.
            if (!clicklean)
            {
                clicklean = true;
                //raycast to see if the game object is hit
                RaycastHit hit;
                // The pick succeeds only if this pea is the nearest collider within 1000 units
                // along the ray.
                if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 1000f))
                {
                    if (hit.collider.gameObject == myGameObject)
                    {
                        isPicked = true;
                    }
                }
            }



            if (isPicked)
            {
                Vector3 v = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // Depth is held 2 units below the original z, whatever the world z of the pointer
                // point.
                v.z = originalPosition.z-2f;
                // Factor 10 times frame time: at 60 fps about 0.17 of the remaining distance is
                // covered each frame, so the pea trails the pointer.
                myTransform.position = Vector3.Lerp(myTransform.position, v, Time.smoothDeltaTime*10);
                
                //picked the game object up... set it according to mouse position
            }
        }
        else
        {
            if (clicklean)
            {
                clicklean = false;

                if (isPicked)
                {
                    // Uses the pointer position from the last held frame, stored in
                    // latestPosition, to test the drop.
                    if(!IsHittingCharacterAndGetPosition(latestPosition))
                    {
                        //Return to original position... Lerp....
                        LerpToOriginalPosition();
                    }
                }
            }
            // Reset on every frame without the button, so each new press needs a fresh hit.
            isPicked = false;
        }
	}

    private bool IsHittingCharacterAndGetPosition(Vector3 v)
    {
        // Unlike the pick raycast, this collects every hit along the ray, so a character behind
        // the dragged pea is still found.
        RaycastHit[] hit = Physics.RaycastAll(Camera.main.ScreenPointToRay(v), 1000f);
        foreach (RaycastHit h in hit)
        {
            string o = h.collider.gameObject.name;
            // Matching is by substring, so any object whose name contains one of these words
            // counts. RaycastAll returns hits in no guaranteed order, and the first match found
            // wins.
            if (o.Contains("Tommy") || o.Contains("Annika") || o.Contains("Pippi"))
            {
                // The hit object must have at least one child; that child's position is the target
                // the pea moves to.
                characterPosition = h.collider.transform.GetChild(0).position;
                characterName = o;
                characterGo = h.collider.gameObject;

                //Move towards head and eat it...
                LerpToCharacterMouth();
                // Disabling the component stops Update, so the pea can no longer be dragged or
                // sent back while it moves to the character.
                this.enabled = false;

                return true;
            }
        }

        return false;
    }


}
