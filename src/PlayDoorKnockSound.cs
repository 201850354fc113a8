/*
 * Plays the door-knock clip at half volume every 3 seconds, starting in Start. The loop runs until
 * the GameObject is destroyed or deactivated.
 */
using UnityEngine;
using System.Collections;

public class PlayDoorKnockSound : MonoBehaviour
{
    private AudioClip knock;

    void Start()
    {
        knock = Resources.Load ("Sounds/door-knock") as AudioClip;
        StartCoroutine(KnockRoutine());
    }

    private IEnumerator KnockRoutine()
    {
        while (true) {
            AudioSource.PlayClipAtPoint(knock, Vector3.zero, 0.5f);
            yield return new WaitForSeconds(3f);
        }
    }
}
