/*
 * Makes this object's material flash by moving its alpha between 0 and 1 at flashingSpeed per
 * second and reversing at each end.
 */
using UnityEngine;

/// <summary>
/// A0016_ helper.
/// </summary>
public class A0016_Helper : MonoBehaviour 
{
	public float flashingSpeed;
	private float alpha = 0f;
	private bool hide = false;
	private bool show = false;
	
	/// <summary>
	/// Update is called once per frame.
	/// </summary>
	void Update ()
	{
		Debug.Log(gameObject.name);
		if (hide)
		{
			alpha = Mathf.MoveTowards(alpha, 0f, flashingSpeed * Time.deltaTime);
		}
		else if (show)
		{
			alpha = Mathf.MoveTowards(alpha, 1f, flashingSpeed * Time.deltaTime);
		}
		
		// On the first frame neither flag is set, so alpha stays 0 and show is turned on. With
		// flashingSpeed 2, each fade then takes half a second.
		if (alpha <= 0f)
		{
			show = true;
			hide = false;
		}
		else if (alpha >= 1f)
		{
			hide = true;
			show = false;
		}
		
		renderer.material.color = new Color(renderer.material.color.r,
		                                    renderer.material.color.g,
		                                    renderer.material.color.b,
		                                    alpha);
	}
}
