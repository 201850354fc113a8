/*
 * Counts pancakes added to the inventory, up to 20, and stores the count in PlayerPrefs. The
 * silver platter is hidden when the inventory is full and shown otherwise. In the lite version
 * nothing is counted and the inventory is never full.
 */
using UnityEngine;

public class PancakeInventoryManager : MonoBehaviour {
	
	private SilverPlatter silverPlatter;
	private int nrofPancakesInInventory;
	
	// Use this for initialization
	void Start () {
		
		// The stored key is deleted first, so the GetInt below finds no key and the count starts
		// at 0 on every Start.
		PlayerPrefs.DeleteKey("VV_Inventory_NrofPancakes");
		
		silverPlatter = GetComponent<SilverPlatter>();
		
		// Read if we have stored some pancakes before
		nrofPancakesInInventory = PlayerPrefs.GetInt("VV_Inventory_NrofPancakes");
		
		silverPlatter.Hide(true);	
		
		// Add eventhandler
		InputManager.Instance.ThrowMouseEvent += new InputManager.MouseEventHandler(MouseInputHandler);		
	}
	
	public bool AddPancakeToInventory() {
		// In the lite version nothing is added. Otherwise the count stops at 20 and false comes
		// back once that cap is reached.
		if (!Settings.IS_LITE_VERSION && nrofPancakesInInventory < 20) {
			nrofPancakesInInventory++;
			
			PlayerPrefs.SetInt("VV_Inventory_NrofPancakes", nrofPancakesInInventory);
			
			return true;
		}
		return false;
	}
	
	public void OnDecorationModeStarted() {
		if (InventoryFull()) {
			silverPlatter.Hide(true);
		} else {
			silverPlatter.Hide(false);
		}
	}
	
	public void MouseInputHandler(GameObject triggeringObject, MouseEventType eventType, ButtonType buttonType, RaycastHit hit) {
		if (triggeringObject == gameObject) {
			if (eventType == MouseEventType.IsClicked) {
				// The result is ignored; the collider is turned off either way, so each pancake
				// can only be clicked once.
				AddPancakeToInventory();
				// Disables the collider so we can't add the pancake several times for the same pancake.
				collider.enabled = false;	
			}
		}				
	}
	
	public bool InventoryFull() {
		// The lite version never reports full, so decoration mode always shows the platter there.
		if (Settings.IS_LITE_VERSION) {
			return false;
		}
		
		if (nrofPancakesInInventory >= 20) {
			return true;
		}
		return false;
	}
	
	public void HideSilverPlate() {
		silverPlatter.Hide(true);
	}
	
	// Remove eventhandler
	public void OnDestroy() {
		InputManager.Instance.ThrowMouseEvent -= new InputManager.MouseEventHandler(MouseInputHandler);
	}
}
