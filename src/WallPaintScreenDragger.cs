/*
 * Lets the player drag a bar to scroll the main camera sideways across screens that are one view
 * width apart, then snaps to a screen on release. A press that hits this object records the
 * camera's x, starts the drag and pauses drawing. While the press is held, DragScreen moves the
 * camera by the pointer's world-space travel within the allowed range. On release drawing resumes,
 * currentScreen is updated and the camera traveler is sent to the snapped position.
 */
using UnityEngine;

public class WallPaintScreenDragger : MonoBehaviour {
	
	private GameObject myGameObject;
	
	private Vector3 cameraOriginalPosition;
	
	private float currentCameraInitial;
	private float currentCameraSnapp;
	
	private Vector3 initialMp = Vector3.zero;
	
	private bool startDragPhase;
	
	private bool clicklean;
	
	private int currentScreen;
	public int maxScreens = 1;
	
	private float width;
	
	private bool[] isScreenLoaded;
	
	private void Start () { 
		myGameObject = gameObject;
		
		
		// The view's width in world units, which is also the distance between snap points; e.g. a
		// view 10 units wide puts each screen 10 units beyond the previous one.
		width = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0)).x - Camera.main.ScreenToWorldPoint(Vector3.zero).x;
		
		cameraOriginalPosition = Camera.main.transform.position;
		currentCameraSnapp = Camera.main.transform.position.x;
		
		// Sized once from maxScreens at Start.
		isScreenLoaded = new bool[maxScreens];
	}
	
	public int GetCurrentScreen () {
		return currentScreen;
	}
	
	private void DragScreen () {
		// Vector3.zero means no anchor is set yet. The first drag frame stores the pointer's world
		// position, and Update resets the anchor on release.
		if (initialMp == Vector3.zero) {
			initialMp = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		} 
		
		Vector3 currentMp = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		
		Vector3 camPos = Camera.main.transform.position;
		
		// Moving the pointer right lowers the camera's x, so the content follows the pointer; e.g.
		// anchor 2 and pointer 3 shift the camera by -1 on the first frame.
		camPos.x += initialMp.x - currentMp.x;
		
		bool outside = false;
		
		// The move is skipped when the new x is at or below 0, or at or beyond the last screen's
		// x, so the camera stays strictly inside that range.
		if (camPos.x <= 0) {
			outside = true;
		}
		
		if (camPos.x >= (width *(maxScreens-1))) {
			outside = true;
		}
		
		if (!outside) {
			Camera.main.transform.position = camPos;
		}
	}
	
	private void LerpToClosestSnap () {
		Camera.main.gameObject.GetComponent<WallPaintCameraTraveler>().MoveTo (GetClosestSnapp());
	}
	
	private Vector3 GetClosestSnapp () {
		
		
		float diff = cameraOriginalPosition.x;
		
		Vector3 camPos = Camera.main.transform.position;
		
		float currentCamPos = Camera.main.transform.position.x;
		
		// Distance dragged since the press. More than a quarter width moves one screen that way
		// unless the camera is already at the first or last screen; otherwise the camera returns
		// to the current snap. E.g. width 10, snap 10, dragged to 7: diff 3 is above 2.5, so the
		// snap becomes 0 and currentScreen drops by one.
		diff = currentCamPos - currentCameraInitial;
		
		if (diff < 0) {
			diff *= -1;
			
			if (diff > width*0.25f && currentScreen != 0) {
				camPos.x = Vector3.zero.x;
				camPos.x = currentCameraSnapp - width;
				currentCameraSnapp = camPos.x;
				--currentScreen;
				
			} else {
				camPos.x = currentCameraSnapp;
			}
		} else if (diff > 0) {
			if (diff > width*0.25f && currentScreen != maxScreens-1) {
				camPos.x = Vector3.zero.x;
				camPos.x = currentCameraSnapp + width;
				currentCameraSnapp = camPos.x;
				currentScreen++;
			} else {
				camPos.x = currentCameraSnapp;
			}
		} else {
			camPos.x = currentCameraSnapp;
		}
		return camPos;
	}
	
	public void PreRenderNextScreen () {
		
		// Loads the strokes for the next screen only once, marking it in isScreenLoaded; on the
		// last screen nothing happens.
		if (GetCurrentScreen() + 1 != isScreenLoaded.Length) {
			if (!isScreenLoaded[GetCurrentScreen() + 1]) {
				isScreenLoaded[GetCurrentScreen() + 1] = true;
				Camera.main.gameObject.GetComponent<WallPaintMain>().LoadStroke(GetCurrentScreen() + 1);
			}
		}
	}
	
	private void Update () {
		
		if (Input.GetMouseButton (0)) {
			
			RaycastHit hit;
			
			if (!clicklean) {
				Ray r = Camera.main.ScreenPointToRay (Input.mousePosition);
				if (Physics.Raycast (r, out hit, 1000.0f)) {
					if (hit.collider.gameObject == myGameObject) {
						currentCameraInitial = Camera.main.transform.position.x;
						startDragPhase = true;
						Camera.main.gameObject.GetComponent<WallPaintMain>().PauseDraw (true);
					}
				}
			}
			
			if (startDragPhase) {
			    DragScreen ();
			}
			// Set on every held frame, so only the first frame of a press can start a drag.
			clicklean = true;
		} else {
			if (clicklean) {
				initialMp = Vector3.zero;
				clicklean = false;
				Camera.main.gameObject.GetComponent<WallPaintMain>().PauseDraw (false);
				if (startDragPhase) {
					LerpToClosestSnap ();
					startDragPhase = false;
				}
			}
		}
	}
}
