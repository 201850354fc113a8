/*
 * An empty component: it adds no fields or behaviour.
 */
using UnityEngine;

public class A0016_MousePointer : MonoBehaviour {
}
