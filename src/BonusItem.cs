/*
 * Handles a bonus item whose click, reported by the InputManager mouse event, starts a one-time
 * pickup sequence. The routine marks the item found, moves it in front of the camera, and scales
 * it by the item type stored in PlayerPrefs. It then plays a find sound and waits, in order, for
 * Pippi's popup, one to three spoken lines and the popdown. Finally it hands the object to the
 * VVIcon to swallow, waits the time that call returns, and destroys the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BonusItem : MonoBehaviour
{
	/// <summary>
	/// Set at the start of the routine so later clicks cannot start it a second time.
	/// </summary>
	private bool pickedUp;

	void Start()
	{
		InputManager.Instance.ThrowMouseEvent += MouseInputHandler;
	}

	public void MouseInputHandler(GameObject triggeringObject, MouseEventType eventType, ButtonType buttonType, RaycastHit hit)
	{
		if(triggeringObject == gameObject)
		{
			if(eventType == MouseEventType.IsClicked && !pickedUp)
			{
				StartCoroutine(PickUpRoutine());
			}
		}
	}

	public IEnumerator PickUpRoutine()
	{
		pickedUp = true;
		int itemType = PlayerPrefs.GetInt("VV_BonusItemType");
		BonusItemsManager.SetItemAsFound(gameObject.name);
		transform.position = new Vector3(0, 0, Camera.main.transform.position.z + 10);
		if(itemType == 1)
		{
			transform.localScale = Vector3.one;
			transform.rotation = Quaternion.identity;
		}
		else if(itemType == 2)
		{
			transform.localScale = new Vector3(1.25f, 1.25f, 1);
			transform.rotation = Quaternion.identity;
		}
		else if(itemType == 3)
		{
			transform.localScale = new Vector3(0.5f, 0.5f, 1);
			Debug.Log("New accessory with rotation: " + transform.rotation);
		}
		PlayFindSfx();
		PippiCharacter pippi = GameObject.Find("Pippi").GetComponent<PippiCharacter>();
		yield return StartCoroutine(pippi.PopupRoutine());
		AudioClip comment;
		if(itemType == 1)
		{
			comment = Localizer.GetSound("005_04");
			yield return StartCoroutine(pippi.TalkRoutine(comment));
			// Takes every character after the first eleven of the object's name to pick the line:
			// a 13-character name yields its last two characters.
			string curseNr = gameObject.name.Substring(11, gameObject.name.Length - 11);
			comment = Localizer.GetSound("020_03_" + curseNr);
			yield return StartCoroutine(pippi.TalkRoutine(comment));
			comment = Localizer.GetSound("005_05");
			yield return StartCoroutine(pippi.TalkRoutine(comment));
		}
		else if(itemType == 2)
		{
			int rand = Random.Range(1, 5);
			comment = Localizer.GetSound("005_02_" + rand);
			yield return StartCoroutine(pippi.TalkRoutine(comment));
		}
		else
		{
			comment = Localizer.GetSound("005_01");
			yield return StartCoroutine(pippi.TalkRoutine(comment));
		}
		yield return new WaitForSeconds(0.5f);
		yield return StartCoroutine(pippi.PopdownRoutine());
		A0016_VVICON vvIcon = GameObject.Find("VVIcon").GetComponent<A0016_VVICON>();
		float waitTime = vvIcon.SwallowObject(gameObject);
		yield return new WaitForSeconds(waitTime);
		Destroy(gameObject);
	}

	public void PlayFindSfx()
	{
		AudioClip sfx = SFX.GetSFX("UnlocalizedSounds/Effects/Hitta nytt spel_1");
		AudioSource.PlayClipAtPoint(sfx, Vector3.zero);
	}

	void OnDestroy()
	{
		InputManager.Instance.ThrowMouseEvent -= MouseInputHandler;    
	}
    
}
