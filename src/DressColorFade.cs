/*
 * Tweens this object's colour, alpha included, to a target colour with a sine ease-in-out over the
 * given time.
 */
using UnityEngine;

public class DressColorFade : MonoBehaviour {

    private GameObject myGameObject;
    
    private void Start () {
        myGameObject = gameObject;
	}
    
    public void ColorTo(Color c, float speed){
        iTween.ColorTo(myGameObject,iTween.Hash("r",c.r,"g",c.g,"b",c.b,"a",c.a,"time",speed,"easetype", iTween.EaseType.easeInOutSine));
    }
	
	private void Update () {
	    
	}
}
