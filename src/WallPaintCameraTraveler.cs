/*
 * Moves the camera object to a target over 0.35 seconds with iTween. While it moves, the crayon
 * button manager's dragging flag is set; iTween's onComplete callback, Snapped, clears the flag
 * and asks the screen dragger to pre-render the next screen. Start must run first.
 */
using UnityEngine;

public class WallPaintCameraTraveler : MonoBehaviour {
	
	GameObject myGameObject;
	GameObject wallPaintCrayonButtonBox;
	WallPaintScreenDragger wpScreenDragger;
	void Start () {
		myGameObject = gameObject;
		wallPaintCrayonButtonBox = GameObject.Find("WallPaintCrayonButtonBox");
		wpScreenDragger =  GameObject.Find("DragBar").GetComponent<WallPaintScreenDragger>();	
	}
	
	public void MoveTo(Vector3 here){
		wallPaintCrayonButtonBox.GetComponent<WallPaintCrayonButtonManager>().isWallPaintScreendragging = true;
		// "Snapped" is invoked by iTween on this GameObject when the tween ends.
		iTween.MoveTo(myGameObject, iTween.Hash("x", here.x, "y", here.y, "z", here.z, "time", 0.35f, "easetype", iTween.EaseType.easeOutSine,"onComplete","Snapped"));
	}
	
	void Snapped(){
		wallPaintCrayonButtonBox.GetComponent<WallPaintCrayonButtonManager>().isWallPaintScreendragging = false;
		wpScreenDragger.PreRenderNextScreen();
	}

	// Update is called once per frame
	void Update () 
	{
	}
}
