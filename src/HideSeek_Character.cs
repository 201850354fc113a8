/*
 * A hideable character: when it is clicked, it reports itself found to HideSeek_GameManager and
 * deactivates itself, and the deactivation fires OnDisable, which removes its mouse subscription.
 */
using UnityEngine;

public class HideSeek_Character : MonoBehaviour
{	
	void Start ()
	{		
		InputManager.Instance.ThrowMouseEvent += MouseInputHandler;
	}
	
	public void MouseInputHandler(GameObject triggeringObject, MouseEventType eventType, ButtonType buttonType, RaycastHit hit)
	{		
		if( triggeringObject == gameObject && eventType == MouseEventType.IsClicked )
		{			
			HideSeek_GameManager.instance.OnCharacterFound();
			
			gameObject.SetActiveRecursively(false);
		}
	}
	
	void OnDestroy()
	{		
		InputManager.Instance.ThrowMouseEvent -= MouseInputHandler;
	}
	
	void OnDisable()
	{
		InputManager.Instance.ThrowMouseEvent -= MouseInputHandler;
	}
}
