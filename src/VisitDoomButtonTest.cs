/*
 * Polls the left mouse button and casts a ray through the cursor. A hit on this object triggers
 * TurnLevelOnOff once per press, because clicklean latches until the button is released.
 * TurnLevelOnOff destroys every object the spawner has listed, clears that list, enables the
 * door's VisitInviteVisitor and asks VisitMain to add a level.
 */
using UnityEngine;
using System.Collections.Generic;

public class VisitDoomButtonTest : MonoBehaviour {

    /// <summary>
    /// Set on a triggering hit and cleared when the button is up, so holding the button triggers
    /// only once.
    /// </summary>
    private bool clicklean;
    private GeneralSoundPlayer gsp;
    // Use this for initialization
	void Start () {
        gsp = gameObject.AddComponent<GeneralSoundPlayer>();
	}
	
	// Update is called once per frame
	void Update () {


        if (Input.GetMouseButton(0))
        {
            RaycastHit hit;
            // The raycast reaches at most 1000 units.
            if (!clicklean && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 1000))
            {
                if (hit.collider.gameObject == this.gameObject)
                {
                    
                    clicklean = true;


                    //Turn the level on and off
                    TurnLevelOnOff();

                }

            }
        }
        else
        {
            clicklean = false;
        }
	
	}

    void TurnLevelOnOff()
    {
      
      
        //Destroy all objects
        List<GameObject> kidlist = GameObject.Find("RiggidBodySpawner").GetComponent<VisitRiggidBodySpawner>().liveObjects;
       
        //Destory all kids
        foreach (GameObject obj in kidlist)
        {
            Destroy(obj);
        }


        //Clear list
        kidlist.Clear();


        //Turn the other level on
        GameObject.Find("BangingDoor").GetComponent<VisitInviteVisitor>().EnableMe();

        //Add another level to current level
        Camera.main.gameObject.GetComponent<VisitMain>().AddLevelToCurrentLevel(2);
    }
    
    //Not used anymore.
    void MakeCrowdHappy()
    {
        // Depends on gsp, which is created in Start.
        gsp.Play(Resources.Load("Sounds/Laugh") as AudioClip, 0.85f, Random.Range(0.9f, 1f));

        GameObject.Find("Characters").transform.FindChild("Pippi").FindChild("Body").gameObject.animation.Play();
        GameObject.Find("Characters").transform.FindChild("Pippi").FindChild("Body").FindChild("Head").FindChild("Mouth").gameObject.animation.Play();

        GameObject.Find("Characters").transform.FindChild("Annika").FindChild("Body").gameObject.animation.Play();
        GameObject.Find("Characters").transform.FindChild("Annika").FindChild("Body").FindChild("Head").FindChild("Mouth").gameObject.animation.Play();

        GameObject.Find("Characters").transform.FindChild("Tommy").FindChild("Body").gameObject.animation.Play();
        GameObject.Find("Characters").transform.FindChild("Tommy").FindChild("Body").FindChild("Head").FindChild("Mouth").gameObject.animation.Play();
    }
}
