/*
 * Turns each child of this object into a draggable pea when Init is called, and every frame counts
 * the peas still alive. Destroyed peas compare equal to null under Unity's equality, so the count
 * drops as peas are eaten. When exactly one remains, a giant pea is spawned at its position and
 * sent toward the camera, and the manager destroys its own object.
 */
using UnityEngine;
using System.Collections.Generic;


//manages peas....
public class KrumelurPeaManager : MonoBehaviour {

    private List<KrumelurPea> peas;
    public GameObject giantPea;

	void Awake () 
    {
        peas = new List<KrumelurPea>();
	}

    public void Init()
    {
        // Replaces the list built in Awake; before Init the list is empty, the count stays 0 and
        // nothing happens.
        peas = new List<KrumelurPea>();
        for (int i = 0; i < transform.GetChildCount(); i++)
        {
            GameObject g = transform.GetChild(i).gameObject;
            peas.Add(g.AddComponent<KrumelurPea>());
        }
    }
    private void CheckPeaCountAndActUpponIt()
    {
        int count = peas.Count;
        for (int i = 0; i < peas.Count; i++)
        {
            KrumelurPea p = peas[i];
            if (p == null)
            {
                count--;
            }
        }
        if(count ==1)
        {
        
        
            for (int i = 0; i < peas.Count; i++)
            {
                KrumelurPea kp = peas[i];
                if (kp != null)
                {
                    //replace the last pea with a giant pea
                    giantPea = (GameObject)GameObject.Instantiate(giantPea);
                    giantPea.transform.position = kp.transform.position;
                    giantPea.AddComponent<KrumelurGiantPea>();
                    giantPea.GetComponent<KrumelurGiantPea>().LerpToCameraMouth();

                    DestroyImmediate(gameObject);
                }
            }
        }
    }

	// Update is called once per frame
	void Update () 
    {
        CheckPeaCountAndActUpponIt();
	}
}
