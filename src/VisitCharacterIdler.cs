using UnityEngine;

public class VisitCharacterIdler : MonoBehaviour {

    private GameObject animationObject;

    
    
    private bool leftArm;
    private bool rightArm;

    private float waitTime = 2f;

    public float waitMin = 5f;
    public float waitMax = 10.5f;
	void Start () {
        
        //Vary timing on the idle animations
        waitTime = Random.Range(2, 5.5f);

        //We cant fetch the animation from the root object so we must fetch it from the body object.
        animationObject = transform.FindChild("Body").gameObject;
        
	
	}
	
	// Update is called once per frame
	void Update () {
        // The countdown runs only while no animation plays, so the wait starts after each gesture
        // ends.
        if (!animationObject.animation.isPlaying)
        {
            if (waitTime < 0)
            {

                //The animation is done playing, we then wait a bit and play a random idle
                int idleAnimationChooser = UnityEngine.Random.Range(0, 2);

                //Left arm gestures vs right arm.
                if (idleAnimationChooser == 0)
                {
                    //If we have played a left arm animation play another
                    if (leftArm)
                    {
                        animationObject.animation.Play("Idle4");
                        // Toggling alternates between the two gestures of the chosen arm.
                        leftArm = !leftArm;
                    }
                    else
                    {
                        animationObject.animation.Play("Idle5");
                        leftArm = !leftArm;
                    }

                }
                else
                {
                    //If we have played a right arm animation play another
                    if (rightArm)
                    {
                        animationObject.animation.Play("Idle1");
                        rightArm = !rightArm;
                    }
                    else
                    {
                        animationObject.animation.Play("Idle2");
                        rightArm = !rightArm;
                    }

                }

                // Next pause before another gesture is between waitMin and waitMax seconds.
                waitTime = UnityEngine.Random.Range(waitMin, waitMax);

            }
            else
            {
                waitTime -= Time.deltaTime;
            }
        }


	}
}
