/*
 * Makes this object a child of the main camera so it moves with it.
 */
using UnityEngine;

public class AttachToCamera : MonoBehaviour {

    void Awake()
    {
        transform.parent = Camera.main.transform;
    }
}
