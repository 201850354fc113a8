/*
 * At start, moves the object to 15 units inside the screen's east point from General, keeping its
 * y and z.
 */
using UnityEngine;

public class PlaceRight : MonoBehaviour
{
    void Start()
    {
        float x = General.GetScrEastPoint();
        x -= 15f;

        transform.position = new Vector3(x, transform.position.y, transform.position.z);
    }
}
