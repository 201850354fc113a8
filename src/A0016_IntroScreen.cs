/*
 * Start finds the mouth animation on whichever Pippi is in the scene, shows the first texture in
 * screens and plays introSound. The controller swaps textures and credit text on this screen and
 * later calls FadeOut, which lowers alpha by 0.2 per fixed update and then destroys the object.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// A0016_ intro screen.
/// </summary>
public class A0016_IntroScreen : MonoBehaviour
{
	public Texture2D[] screens;
	public AudioClip introSound;
	private A0016_MouthAnim mouth;
	
	
	/// <summary>
	/// Use this for initialization.
	/// </summary>
	void Start()
	{
		// Find our character
		if (GameObject.Find("Pippi_FallLeft(Clone)"))
		{
			// A fall clone is searched first, so its mouth is used over the standing Pippi's.
			mouth = GameObject.Find("Pippi_FallLeft(Clone)/Pippi3/Pippi3/Pippi_1_Mouth").GetComponent<A0016_MouthAnim>();
		}
		else if (GameObject.Find("Pippi_FallRight(Clone)"))
		{
			mouth = GameObject.Find("Pippi_FallRight(Clone)/Pippi3/Pippi3/Pippi_1_Mouth").GetComponent<A0016_MouthAnim>();
		}
		else if (GameObject.Find("Pippi_Pivot/Pippi_Body/Body_Pivot/Head_Pivot/Pippi_Head/Pippi_1_Mouth"))
		{
			mouth = GameObject.Find("Pippi_Pivot/Pippi_Body/Body_Pivot/Head_Pivot/Pippi_Head/Pippi_1_Mouth").GetComponent<A0016_MouthAnim>();
		}
		
		SwitchTexture(0);
		
		audio.clip = introSound;
		audio.Play();
	}
	
	public void ShowCredits(bool show)
	{
		int children = gameObject.transform.FindChild("Text").GetChildCount();
		for (int i = 0; i < children; i++)
		{
			transform.FindChild("Text").transform.GetChild(i).renderer.enabled = show;
		}
	}
	
	public void SwitchTexture(int textureNr)
	{
		renderer.material.SetTexture("_MainTex", screens[textureNr]);
	}
	
	public void FadeOut()
	{
		StartCoroutine("Fade");
	}
	
	private IEnumerator Fade()
	{
		// From alpha 1, this loop takes about five fixed updates before the object is destroyed.
		while (renderer.material.color.a > 0f)
		{
			yield return new WaitForFixedUpdate();
			renderer.material.color -= new Color(0f, 0f, 0f, 0.2f);
		}
		Destroy(transform.gameObject);
	}
}
