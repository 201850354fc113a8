/*
 * Ends the game when this back button is pressed while no accessory or clothes-line item is held.
 * Setup waits four end-of-frame yields before finding ClothesLine and AccesoriesBucket and telling
 * its Transition not to transit on click; until then dam and dcl are null and Update does nothing.
 */
using UnityEngine;
using System.Collections;


public class DressBackButtonAdditionalLogic : MonoBehaviour
{
	/// <summary>
	/// Set on the first hit so EndGame is called only once.
	/// </summary>
	private bool clicklean;
	private GameObject myGameObject;
	private Transition myTransition;
	private DressAccesoriesManager dam;
	private DressClothesLine dcl;
	
	// Use this for initialization
	void Start ()
	{
		StartCoroutine(WaitForSomeFramesThenSetup());
	}
	
	IEnumerator WaitForSomeFramesThenSetup()
	{
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		
		SetupScriptReferences();
	}

	void SetupScriptReferences()
	{
		myGameObject = gameObject;
		dcl = GameObject.Find("ClothesLine").GetComponent<DressClothesLine>();
		dam = GameObject.Find("AccesoriesBucket").GetComponent<DressAccesoriesManager>();
		
		if(dam == null)
		{
			Debug.Log("dam null");
		}
		if(dcl == null)
		{
			
			Debug.Log("dcl null");
		}
		myTransition = myGameObject.GetComponent<Transition>();
		myTransition.TransitOnClick(false);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(dam != null && dcl != null)
		{
			if(dam.IsItemClicked() == false)
			{
				if(dcl.IsItemClicked() == false)
				{
					if(Input.GetMouseButton(0) && clicklean == false)
					{
						RaycastHit retHit = new RaycastHit();
						// The first collider along the ray within 1000 units must be this button
						// itself.
						if( Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out retHit,1000))
						{
							if(retHit.collider.gameObject == myGameObject)
							{
								clicklean = true;
								Debug.Log ("yeah");
								Camera.main.gameObject.GetComponent<DressMain>().EndGame();
							}
						}
					}
				}
			}
		}
	}
}
