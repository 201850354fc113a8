/*
 * Keeps a history list of placed DressAssesories for each of four characters and hides accessories
 * that have not been found. Every list method first resolves the given object to its transform
 * root, then picks a list by testing the root's name for "Tommy", "Pippi", "Annika" and "HerrN" in
 * that order, so the first match wins. SetupAccesories must run before IsItemClicked, because only
 * it assigns myTransform; Awake just creates the empty lists.
 */
using UnityEngine;
using System.Collections;

public class DressAccesoriesManager : MonoBehaviour
{
	private Transform myTransform;
	/// <summary>
	/// Each list holds accessories in the order they were placed, so index 0 is the oldest and is
	/// what PopFromBottom takes.
	/// </summary>
	private ArrayList tommyList;
	private ArrayList pippiList;
	private ArrayList annikaList;
	private ArrayList herrNList;

	// Use this for initialization
	void Awake ()
	{
		SetupScriptReferences();	
	}

	void SetupScriptReferences()
	{
		tommyList  = new ArrayList();
		pippiList  = new ArrayList();
		annikaList = new ArrayList();
		herrNList  = new ArrayList();
	}

	/// <summary>
	/// Duplicates are skipped, and a root whose name matches none of the four substrings is
	/// ignored, leaving every list unchanged.
	/// </summary>
	public void AddToList(GameObject gParent,DressAssesories da)
	{
		gParent = gParent.transform.root.gameObject;
		
		if(gParent.name.Contains("Tommy"))
		{
			if(tommyList.Contains(da) == false)
			{
				tommyList.Add(da);
			}
		}
		else if(gParent.name.Contains("Pippi"))
		{
			if(pippiList.Contains(da) == false)
			{
				pippiList.Add(da);
			}
		}
		else if(gParent.name.Contains("Annika"))
		{
			if(annikaList.Contains(da) == false)
			{
				annikaList.Add(da);
			}
		}
		else if(gParent.name.Contains("HerrN"))
		{
			if(herrNList.Contains(da) == false)
			{
				herrNList.Add(da);
			}
		}
	}

	public void RemoveFromList(GameObject gParent,DressAssesories da)
	{
		gParent = gParent.transform.root.gameObject;
		
		if(gParent.name.Contains("Tommy"))
		{
			tommyList.Remove(da);
		}
		else if(gParent.name.Contains("Pippi"))
		{
			pippiList.Remove(da);
		}
		else if(gParent.name.Contains("Annika"))
		{
			annikaList.Remove(da);
		}
		else if(gParent.name.Contains("HerrN"))
		{
			herrNList.Remove(da);
		}
	}

	/// <summary>
	/// Removes and returns the oldest entry. An unmatched root logs and returns null; an empty list
	/// throws at index 0, which is why the caller in DressAssesories only pops once a list holds
	/// more than three.
	/// </summary>
	public DressAssesories PopFromBottom(GameObject gParent)
	{
		gParent = gParent.transform.root.gameObject;
		DressAssesories da = null;
		
		if(gParent.name.Contains("Tommy"))
		{
			da = (DressAssesories)tommyList[0];
			tommyList.Remove(da);
		}
		else if(gParent.name.Contains("Pippi"))
		{
			da = (DressAssesories)pippiList[0];
			pippiList.Remove(da);
		}
		else if(gParent.name.Contains("Annika"))
		{
			da = (DressAssesories)annikaList[0];
			annikaList.Remove(da);
		}
		else if(gParent.name.Contains("HerrN"))
		{
			da = (DressAssesories)herrNList[0];
			herrNList.Remove(da);
		}
		else
		{
			Debug.Log("ELLLLLLLLSE");
		}

		return da;
	}

	/// <summary>
	/// Returns the live list rather than a copy, so callers see later adds and pops; returns null
	/// when the root name matches none of the four.
	/// </summary>
	public ArrayList GetThisParentsHistoryList(GameObject gParent)
	{
		gParent = gParent.transform.root.gameObject;
		ArrayList list = null;
		
		if(gParent.name.Contains("Tommy"))
		{
			list = tommyList;
		}
		else if(gParent.name.Contains("Pippi"))
		{
			list = pippiList;
		}
		else if(gParent.name.Contains("Annika"))
		{
			list = annikaList;
		}
		else if(gParent.name.Contains("HerrN"))
		{
			list = herrNList;
		}
		
		return list;
	}

	/// <summary>
	/// Only direct children are checked. Unfound ones stay in the scene but have every renderer and
	/// collider in their subtree disabled, so they can be neither seen nor hit by raycasts.
	/// </summary>
	public void SetupAccesories()
	{
		myTransform = transform;
		for(int i = 0; i < myTransform.GetChildCount(); i ++)
		{
			GameObject child = myTransform.GetChild(i).gameObject;
			
			if(BonusItemsManager.AccessoryIsFound(child.name))
			{
				// AddComponent runs the new component's Awake at once, before dam is set here, so
				// dam is only usable from Start onward.
				DressAssesories da = child.AddComponent<DressAssesories>();
				da.dam = this;
			}
			else
			{
				Renderer[] renderers = child.GetComponentsInChildren<Renderer>();
				foreach(Renderer R in renderers)
				{
					R.enabled = false;
				}
				
				Collider[] colliders = child.GetComponentsInChildren<Collider>();
				foreach(Collider C in colliders)
				{
					C.enabled = false;
				}
			}
		}
	}

	/// <summary>
	/// Scans direct children only and skips those without a DressAssesories. A picked-up accessory
	/// is reparented here, so its clicked flag makes this true.
	/// </summary>
	public bool IsItemClicked()
	{
		bool day = false;
		
		for(int i = 0; i < myTransform.GetChildCount();  i ++)
		{
			DressAssesories da = myTransform.GetChild(i).gameObject.GetComponent<DressAssesories>();
			
			if(da != null)
			{
				if(da.clicked == true)
				{
					day = true;
					break;
				}
			}
		}
		
		return day;
	}

	// Update is called once per frame
	void Update ()
	{
	
	}
}
