/*
 * Hides this icon and its arrow on start, shows the icon after one second, then toggles the
 * arrow's visibility every 0.45 seconds for as long as the object lives.
 */
using UnityEngine;
using System.Collections;

public class FlipIcon : MonoBehaviour {

    public GameObject flipArrow;

	void Start () 
    {
        flipArrow.renderer.enabled = false;
        renderer.enabled = false;
        StartCoroutine(FlipIconRoutine());
	}

    public IEnumerator FlipIconRoutine()
    {
        yield return new WaitForSeconds(1.0f);
        renderer.enabled = true;
        while(true)
        {
            yield return new WaitForSeconds(0.45f);
            flipArrow.renderer.enabled = !flipArrow.renderer.enabled;
        }
    }
}
