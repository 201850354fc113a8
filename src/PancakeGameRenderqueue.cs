using UnityEngine;
using System.Collections;

public class PancakeGameRenderqueue : MonoBehaviour {

    public int rq=1;

	// Use this for initialization
	void Start () 
    {
        StartCoroutine(SetRenderQueueNextFrame());
	}

    private IEnumerator SetRenderQueueNextFrame()
    {
        // Set after the first frame so it overrides whatever the material or other scripts set
        // during start-up.
        yield return new WaitForEndOfFrame();
        //change render queue
        gameObject.renderer.material.renderQueue = rq;
    }
	// Update is called once per frame
	void Update () 
    {
	}
}
