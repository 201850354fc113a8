/*
 * Slides the timeline panel in and out of view. Awake records the placed position and moves the
 * panel down by its rendered height plus 250 units. Appear(true) tweens it back to the placed
 * position and Appear(false) back down, each in 0.35 s with sine easing.
 */
using UnityEngine;
public class JamTimeLineComponent : MonoBehaviour {
    Transform myTransform;
    GameObject myGameObject;
    Vector3 originalPosition;
    Vector3 startPosition;

    void Awake()
    {
        myTransform = transform;
        myGameObject = gameObject;

        originalPosition = myTransform.position;
        startPosition = originalPosition;
        startPosition.y = startPosition.y - (myGameObject.renderer.bounds.max.y - myGameObject.renderer.bounds.min.y + 250);
        myTransform.position = startPosition;
    }

    void Start()
    {
    }

    void Update()
    {
    }

    public void Appear(bool boolean)
    {
        if (boolean)
        {
            iTween.MoveTo(myGameObject, iTween.Hash("x", originalPosition.x, "y", originalPosition.y, "z", originalPosition.z, "time", 0.35f, "easetype", iTween.EaseType.easeOutSine));
        }
        else
        {
            iTween.MoveTo(myGameObject, iTween.Hash("x", startPosition.x, "y", startPosition.y, "z", startPosition.z, "time", 0.35f, "easetype", iTween.EaseType.easeOutSine));
        }
    }
}
