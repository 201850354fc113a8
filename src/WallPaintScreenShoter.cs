/*
 * Captures the main camera's view into a reusable texture. ScreenDump renders the camera into a
 * temporary screen-sized RenderTexture, reads its pixels, then clears the camera's target and
 * destroys the temporary texture.
 */
using UnityEngine;

public class WallPaintScreenShoter : MonoBehaviour
{
	private Texture2D screenshot;
	
	
	private void Start () {
		// Created once at Start with the screen size at that moment; each ScreenDump overwrites
		// and returns this same instance.
		screenshot = new Texture2D (Screen.width, Screen.height, TextureFormat.RGB24, false);
		screenshot.anisoLevel = 10;
		screenshot.filterMode = FilterMode.Trilinear;
		screenshot.wrapMode = TextureWrapMode.Clamp;
	}
	
	public Texture2D ScreenDump () {
		
		RenderTexture rt = new RenderTexture (Screen.width, Screen.height, 0);
		
		Camera.main.targetTexture = rt;
		
		RenderTexture.active = rt;
		
		Camera.main.Render ();
		
		screenshot.ReadPixels (new Rect (0, 0, Screen.width, Screen.height), 0, 0);
		screenshot.Apply ();
		
		Camera.main.targetTexture = null;
		RenderTexture.active = null;
		Destroy (rt);
		
		return screenshot;
	}
	
	private void Update () {
	}
}
