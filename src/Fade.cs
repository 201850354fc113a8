// works only with orthographic right now.

using System.Collections;

using UnityEngine;

// makes fading between scenes possible
public class Fade : MonoBehaviour {

	private static Fade instance = null;
	public static Fade Instance {
		get { return instance; }
	}

	void Awake(){
		// Only the first Fade survives scene loads; later copies destroy themselves so there is
		// only one overlay.
		if(instance  == null){
		  instance = this;
		  DontDestroyOnLoad(this.gameObject);
		}else{
		  Destroy(this.gameObject);
		}
		// A high render queue draws the overlay after the scene geometry.
		renderer.sharedMaterial.renderQueue = 32000; // after everything
	}

	void OnLevelWasLoaded()
    {
        // The Transit scene is skipped, so the screen stays black through it.
        if (Application.loadedLevelName != "Transit")
        {
            FadeIn();    
        }
    }

	// fades from scene to black
	public void FadeOut(){
		MoveToMainCameraPosition();
		renderer.material.color = new Color(0,0,0,0);
		renderer.enabled = true;
		StartCoroutine(FadeRoutine(1));
	}

	// fades from black to scene
	public void FadeIn(){
		MoveToMainCameraPosition();
		renderer.material.color = new Color(0,0,0,1);
		renderer.enabled = true;
		StartCoroutine(FadeRoutine(0));
	}

	// coroutine for actual fading, in (dir = 0) out (dir = 1)
	// hides quad after done
	IEnumerator FadeRoutine(int dir){
		float t = 0;
		float startTime = Time.time;
		while (t < 1.0f) 
		{   Vector3 alphaVector;
			float seconds;
			if(dir == 1)
			{
				alphaVector = Vector3.Lerp(Vector3.zero, Vector3.one, t);
				seconds = Settings.fadeOutTime;
			} else
			{
				alphaVector = Vector3.Lerp(Vector3.one, Vector3.zero, t);
				seconds = Settings.fadeInTime;
			}
			renderer.material.color = new Color(0,0,0,alphaVector.x);
			
			yield return null;
			// Progress comes from elapsed time over the fade length. For example, 0.5 s into a 2 s
			// fade gives t = 0.25.
			t = (Time.time - startTime) / seconds;
        }
		// After fading in, the quad is hidden; after fading out, it stays opaque black.
		if(dir == 0) renderer.enabled = false;
		else renderer.material.color = Color.black;
	}

	// sets position to main camera
	void MoveToMainCameraPosition(){
	  Vector3 cameraPos = Camera.main.transform.position;
	  // One unit in front of the camera along z, so the quad covers the view.
	  transform.position = new Vector3 (cameraPos.x, cameraPos.y, cameraPos.z + 1);
	}




}
