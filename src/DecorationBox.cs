/*
 * Spawns decorations from a box at the grabbing finger, or at the mouse, and attaches Follow so
 * they track that finger. A static z layer is shared by all boxes: each spawn or GetNextZ call
 * lowers it by 0.01, so later decorations get a smaller z than earlier ones. ChristmasTree saves
 * and restores this layer.
 */
using UnityEngine;

public class DecorationBox : MonoBehaviour {
	
	public GameObject decorationPrefab;

    static float zLayer = 0;

	void Start () {
	
	}

    public void PickUpDecoration(int fingerId) {
            // The spawn point is under the finger fingerId names, or the mouse where no touch has it.
            Vector3 screenPos = Input.mousePosition;
            foreach(Touch touch in Input.touches) {
                if(touch.fingerId == fingerId) screenPos = touch.position;
            }
            // Only x and y of the converted point are used; the z coordinate comes from the layer.
            Vector3 mousePos = Camera.main.ScreenToWorldPoint(screenPos);
            // Example: with zLayer at -0.03, the new decoration sits at z -2.04 and zLayer becomes
            // -0.04.
            GameObject o = (GameObject) Instantiate(decorationPrefab, new Vector3(mousePos.x, mousePos.y, -2f + zLayer - 0.01f), Quaternion.identity);
            
            Follow follow = o.AddComponent<Follow>();
            follow.touchID = fingerId;
            follow.lastPos = o.transform.position;
            o.GetComponent<Decoration>().startPos = transform.position;

            zLayer -= 0.01f;
    }

    public static float GetNextZ() {
        float z = -2f + zLayer - 0.01f;
        zLayer -= 0.01f;

        return z;
    }

    public static float GetCurrentZLayer() {
        return zLayer;
    }
    
    public static void SetZLayer(float z) {
        zLayer = z;
    }
}
