/*
 * Calls BodyLogicAction on the linked VisitRigidBoddyCharacter whenever this body collides with an
 * object outside its own hierarchy.
 */
using UnityEngine;

public class VisitBodyCollisionLogic : MonoBehaviour {
    private Transform myTransform;
    public VisitRigidBoddyCharacter vrbc;

	
    void Awake()
    {
        myTransform = transform;
    }

    void Update()
    {
    }

	void OnCollisionEnter(Collision other)
    {
        if (!other.gameObject.transform.IsChildOf(myTransform.root))
        {
            vrbc.BodyLogicAction(); 
        }
    }
}
