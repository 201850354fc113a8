/*
 * Scene controller on the main camera. It owns the table of ingredient states that ingredient
 * scripts write into and read through CanHavePermissionToInteract, and it exposes the bowl
 * targets. It also raises gravity for the scene, restores it on destroy, and plays an intro line
 * when SAYINTRO is set.
 */
using UnityEngine;
using System.Collections;

public class CookingMain : MonoBehaviour 
{
	/// <summary>
	/// Static, so it survives scene reloads. LateUpdate sets it back to true when the back button
	/// is clicked.
	/// </summary>
	public static bool SAYINTRO = true;
	
	#region Normal
	
	private GameObject bowl;
	
	private Vector3 originalGravity;
	
	private GameBackButton gbb;
	private GeneralSoundPlayer gsp;

	/// <summary>
	/// Runs in Awake so ingredients exists before any ingredient's Start registers itself.
	/// </summary>
	private void Awake()
	{	
		SetupScriptReferences();
	}
	
	private void Start()
	{
		if(SAYINTRO)
		{
			StartCoroutine(PlayIntroSound());
		}
	}
	
	private IEnumerator PlayIntroSound()
	{
		yield return new WaitForEndOfFrame();
		gsp.Play(Localizer.GetSound("014_00"),1,1);
    }
	
	private void SetupScriptReferences()
	{
		gsp = gameObject.AddComponent<GeneralSoundPlayer>();
		gbb = GameObject.Find("GameBackButton").GetComponent<GameBackButton>();
		bowl = GameObject.Find("Bowl").gameObject;

		inFrontOfBowl = GameObject.Find("InFrontOfBowl").gameObject;
		
		ingredients = new System.Collections.Generic.Dictionary<GameObject, string>();
		
		// Saved so OnDestroy can restore the previous gravity.
		originalGravity = Physics.gravity;
		
		Physics.gravity = new Vector3(0,-300,0);
	}
	#endregion
	
	public Transform GetBowlIngridientPosition()
	{
		return bowl.transform.FindChild("BowlIngredientPosition").transform;
	}
	
	private GameObject inFrontOfBowl;
	public GameObject GetInfrontOfBowl()
	{
		return inFrontOfBowl;
	}
	
	
	public System.Collections.Generic.Dictionary<GameObject, string> ingredients;
	
	/// <summary>
	/// True only if every registered ingredient is chooseAble or notInUse, so one picked ingredient
	/// blocks the rest; an empty table gives true.
	/// </summary>
	public bool CanHavePermissionToInteract()
	{
		bool returnBool = true;
		foreach(System.Collections.Generic.KeyValuePair<GameObject,string> go in ingredients)
		{
			if(!go.Value.Equals("chooseAble"))
			{
				if(!go.Value.Equals("notInUse"))
				{
					returnBool = false;
				}
			}
		}
		return returnBool;
	}
	
	public void InstantiateIngredient(string name, Color c)
	{
		GameObject ingredient = (GameObject) Instantiate(Resources.Load("Cooking/"+name) as GameObject);
		// Strips the "(Clone)" suffix so the name matches the resource names that ingredient
		// scripts build from it.
		ingredient.name = ingredient.name.Replace("(Clone)",string.Empty);
		ingredient.GetComponent<CookingIngredientCutting>().iColor = c;
	}
	
	private void LateUpdate()
	{
		if(gbb.HasBeenClicked())
		{
			CookingMain.SAYINTRO = true;
		}
	}
	
	private void OnDestroy()
	{
		Physics.gravity = originalGravity;
	}
}
