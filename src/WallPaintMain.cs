/*
 * Runs the wall-paint scene from the main camera. At Start it adds a camera traveler and a stroke
 * renderer, sets render queues so the background draws first and the overlays last, builds a
 * full-screen canvas mesh with the background texture, and loads saved strokes from PlayerPrefs.
 * Strokes are kept as one string of records, each ending in "&" and holding the stroke object's
 * name, its points between <v> tags and its colour between <c> tags. Each frame TrashCollector
 * counts the strokes on the current screen; past 275 it destroys the oldest one and trims its
 * record. The string is written back to PlayerPrefs in OnDestroy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WallPaintMain : MonoBehaviour {
	
	GameObject myGameObject;
	StrokeRendererMain srm;
	WallPaintScreenDragger wpScreenDragger;
	private GameObject canvas;
	
	public Texture2D crayonBrush;
	public Texture2D crayon1;
	public Texture2D crayon2;
	public Texture2D crayon3;
	public Texture2D crayon4;
	public Texture2D crayon5;
	public Texture2D crayon6;
	
	public GameObject overlays;
	public GameObject noneOverlays;
	public GameObject currentPickedCanvas;
	
	/// <summary>
	/// In-memory copy of the stroke records. SaveStroke only appends to it; PlayerPrefs is updated
	/// by SaveStrokes, by the removal paths and by the reset methods.
	/// </summary>
	private string savedStrokesString = string.Empty;
	
	public static readonly string SAVELOAD_KEY_STRING = "WallPaintRoomStrokes";
	
	public Texture2D lastBrushTool;
	
	/// <summary>
	/// Stroke objects in creation order, with index 0 treated as the oldest by the trash logic.
	/// SetupScreens creates it empty, and nothing in this class adds to it.
	/// </summary>
	public ArrayList savedStrokes;
	
	private bool clicklean;
	
	private void Start () {
		SetupScriptReferences ();
	}
	
	private void SetupScriptReferences () {
		myGameObject = gameObject;
		myGameObject.AddComponent<WallPaintCameraTraveler> ();
			
		srm = myGameObject.AddComponent<StrokeRendererMain> ();
		
		// SetupNoneOverlays builds the canvas from the background texture. SetupScreens creates
		// savedStrokes and finds the dragger that TrashCollector reads.
		SetupOverlays ();
		SetupNoneOverlays ();
		SetupStrokeRenderer ();
		SetGuiToFollowCamera ();
		SetupScreens ();
		
		savedStrokesString = PlayerPrefs.GetString (SAVELOAD_KEY_STRING);
		LoadStroke (0);
	}
	
	private void SetupScreens () {
		savedStrokes = new ArrayList ();
		wpScreenDragger = GameObject.Find ("DragBar").GetComponent<WallPaintScreenDragger>();
		// With one screen, the dragger's bounds are x 0 and width times 0, so every drag position
		// is rejected.
		wpScreenDragger.maxScreens = 1;
	}
	
	private void SetGuiToFollowCamera () {
	}
	
	private void SetupNoneOverlays () {
		GameObject bg = noneOverlays.transform.FindChild ("Bg").gameObject;
		// Render queue 1 draws the background before the canvas at 2, the strokes (from 3 after a
		// reset) and the overlays at 30000.
		bg.renderer.material.renderQueue = 1;
		SetupCanvas ((Texture2D) bg.renderer.material.mainTexture);
	}
	
	private void SetupOverlays () {
		Renderer[] re = overlays.GetComponentsInChildren<Renderer> ();
		for (var i=0;i<re.Length;i++) {
			re[i].material.renderQueue = 30000;
		}
	}
	
	private void SetupCanvas (Texture2D t) {
		
		currentPickedCanvas.GetComponent<MeshFilter>().mesh = CanvasMesh ();
		currentPickedCanvas.renderer.material = new Material (Shader.Find ("Unlit/UnlitAlphaWithFade"));
		currentPickedCanvas.renderer.material.renderQueue = 2;
		currentPickedCanvas.renderer.material.mainTexture = t;
	}
	
	public void PauseDraw (bool boolean) {
		srm.pauseDraw = boolean;
	}
	
	Mesh CanvasMesh () {
		Mesh m = new Mesh();
		
		Vector3[] verts = new Vector3[4];
				
		// The screen corners, in the order top-left, bottom-left, bottom-right, top-right, are
		// projected into world space and then flattened onto z = 0.
		verts = new Vector3[] {
			Camera.main.ScreenToWorldPoint (new Vector3(0, Screen.height, 0)),
			Camera.main.ScreenToWorldPoint (new Vector3(0, 0, 0)),
			Camera.main.ScreenToWorldPoint (new Vector3(Screen.width, 0, 0)),
			Camera.main.ScreenToWorldPoint (new Vector3(Screen.width, Screen.height, 0))
		};
		verts[0].z = 0;
		verts[1].z = 0;
		verts[2].z = 0;
		verts[3].z = 0;
		// The corners are reversed to top-right, bottom-right, bottom-left, top-left. Triangles
		// 0-1-2 and 2-3-0 then cover the quad, and UV (1,1) sits at the top-right corner, so the
		// texture fills the screen without flipping.
		Vector3[] reversed = new Vector3[verts.Length];
		reversed[0] = verts[3];
		reversed[1] = verts[2];
		reversed[2] = verts[1];
		reversed[3] = verts[0];
		
		m.vertices = reversed;
		
		int[] tri = new int[6];
		tri[0] = 0;
		tri[1] = 1;
		tri[2] = 2;
		
		tri[3] = 2;
		tri[4] = 3;
		tri[5] = 0;
		
		m.triangles = tri;
		
		Vector2[] uv = new Vector2[4];
		
		uv[0] = new Vector2 (1, 1);
		uv[1] = new Vector2 (1, 0);
		uv[2] = new Vector2 (0, 0);
		uv[3] = new Vector2 (0, 1);
		
		m.uv = uv;
		
		m.RecalculateBounds ();
		m.RecalculateNormals ();
		
		return m;
		
	}
	
	private void SetupStrokeRenderer () {
		srm.currentBrush = crayon1;
		srm.currentColor = Color.white;
	}
	
	public void SetCurrentBrush (GameObject g) {
		srm.currentBrush = crayonBrush;
		srm.currentColor = g.GetComponent<exSprite>().color;
	}
	
	public GameObject GetCurrentPickedCanvas () {
		return currentPickedCanvas;
	}
	
	
	public void SaveStroke (GameObject g) {
		string saveString = string.Empty;
		
		StrokeRenderer sr = g.GetComponent<StrokeRenderer> ();
		
		// Returns only when there are no live points and savedDrawingPoints is null; an empty but
		// non-null saved list still produces a record with no points.
		if (sr.drawingPoints == null || sr.drawingPoints.Count == 0) {
			if (sr.savedDrawingPoints == null) {
				Debug.Log ("this is way");
				return;
			}
		}
		
		saveString += g.name + "_";
		 
		saveString += "<v>";
		
		// Live points take precedence over previously loaded ones. Each Vector3 is written with
		// its ToString and followed by a colon, e.g. (1.0, 2.0, 0.0):(1.5, 2.0, 0.0):.
		if (sr.drawingPoints == null || sr.drawingPoints.Count == 0) {
			for (var i=0; i<sr.savedDrawingPoints.Count; i++) {
				Vector3 v = sr.savedDrawingPoints[i];
				saveString += v + ":";
			}
		} else {
			for (var i=0; i<sr.drawingPoints.Count; i++) {
				Vector3 v = sr.drawingPoints[i];
				saveString += v + ":";
			}
		}
		
		
		saveString += "</v>";
		
		saveString += "<c>";
		saveString += string.Empty + g.renderer.material.color;
		saveString += "</c>";
		
		// A finished record reads name_<v>points</v><c>colour</c>& and is added to the in-memory
		// string only.
		savedStrokesString += saveString + "&";
	}
	
	private void RemoveStringFromSaveString (GameObject g) {
		string saveString = string.Empty;
		
		StrokeRenderer sr = g.GetComponent<StrokeRenderer> ();
		saveString += g.name + "_";
		
		// GetOneLineRemoveString returns "-1" when the name is not in the string, and then nothing
		// is removed.
		string oneLine = GetOneLineRemoveString (g.name + "_", savedStrokesString);
		
		if (oneLine != "-1") {
			PlayerPrefs.SetString (SAVELOAD_KEY_STRING, savedStrokesString.Replace (oneLine, string.Empty));
			savedStrokesString = PlayerPrefs.GetString (SAVELOAD_KEY_STRING);
			
			if (savedStrokesString.Contains (GetSavedName (g.name + "_"))) {
				Debug.Log ("error contained : " + oneLine);
			}
		}
	}
	
	/// <summary>
	/// Drops the first "&amp;"-terminated record, the oldest stroke, and writes the result straight
	/// to PlayerPrefs. With no "&amp;" there is no record, and nothing is removed.
	/// </summary>
	private void QuickRemoval () {
		int firstLineIndex = savedStrokesString.IndexOf ("&");
		if (firstLineIndex < 0) {
			return;
		}
		
		string oldestRecord = savedStrokesString.Substring (0, firstLineIndex+1);
		savedStrokesString = savedStrokesString.Replace (oldestRecord, string.Empty);
		
		PlayerPrefs.SetString (WallPaintMain.SAVELOAD_KEY_STRING, savedStrokesString);
	
		savedStrokesString = PlayerPrefs.GetString (SAVELOAD_KEY_STRING);
	}
	
	
	private string GetOneLineRemoveString (string name, string wholeString) {
		string toReturn = "-1";
		
		if (wholeString.Contains (name)) {
			// Drops the text before the name and the name itself, then keeps what follows up to
			// the first "line"; the name plus that span is returned.
			string beforeName = wholeString.Substring (0, wholeString.IndexOf (name));
			string fromName;
			
			if (beforeName.Equals (string.Empty)) {
				fromName = wholeString;
			} else {
				fromName = wholeString.Replace (beforeName, string.Empty);
			}
			string afterName = fromName.Replace (name, string.Empty);
			string upToLine = afterName.Substring (0, afterName.IndexOf ("line"));
			toReturn = name + upToLine;
		}
		
		return toReturn;
	}
	
	private string GetSavedName (string s) {
		// Returns the text before the first underscore, e.g. Screen0Stroke_ gives Screen0Stroke.
		return s.Substring (0, s.IndexOf ("_"));
	}
	
	public void SaveStrokes () {
		PlayerPrefs.SetString (SAVELOAD_KEY_STRING, savedStrokesString);
	}
	
	public void LoadStroke (int screenNr) {
		string savedLoad = PlayerPrefs.GetString (SAVELOAD_KEY_STRING);
		
		srm.MakeAStroke (savedLoad, screenNr);
		
		// The render queue counter is stored separately under WallPaintRQ, and both reset methods
		// set it to 3.
		srm.currentRenderQueue = PlayerPrefs.GetInt ("WallPaintRQ");
	}
	
	
	private void Update () {
		
		TrashCollector ();
		
		
		// Pressing S clears the saved strokes in PlayerPrefs and in memory; strokes already drawn
		// stay in the scene.
		if (Input.GetKeyUp (KeyCode.S)) {
			ResetStrokesFromPlayerPrefs ();
		}
		
		if (Input.GetMouseButton (0)) {
			RaycastHit hit;
			
			if (!clicklean) {
				Ray r = Camera.main.ScreenPointToRay(Input.mousePosition);
				if (Physics.Raycast (r, out hit, 1000.0f)) {
					// A press on the back button only sets the latch here; nothing else in this
					// class follows from it.
					if (hit.collider.gameObject.name.Contains ("GameBackButton")) {
						clicklean = true;
					}
				}
			}
		} else {
			if (clicklean) {
				clicklean = false;
			}
		}
	}
	
	
	private void TrashCollector () {
		int strokes = 0;
		int index = 0;
		
		bool reachedEnd = false;
		
		// Per-screen stroke cap: while the current screen has more than 275 strokes, one entry is
		// removed per frame, oldest first.
		int maxStrokes = 275;
		
		List<GameObject> trash = new List<GameObject>();
		
		if (savedStrokes != null) {
		// Counting starts only when there are more than 5 entries. A destroyed entry found during
		// the scan is removed and ends that frame's pass, so stale entries are cleared one per
		// frame.
		if (savedStrokes.Count > 5) {
		while (!reachedEnd) {
			GameObject g = (GameObject) savedStrokes[index];
			
			if (g == null) {
				savedStrokes.RemoveAt(index);
				return;
			}
			
			// A stroke belongs to a screen when its object name contains Screen followed by the
			// current screen number.
			if (g.name.Contains ("Screen" + wpScreenDragger.GetCurrentScreen())) {
				strokes++;
			}
			
			if (index == savedStrokes.Count-1) {
				reachedEnd = true;
			} else {
				index++;
			}
		}
		
		if (savedStrokes != null) {
			if (strokes > maxStrokes) {
				if ((GameObject) savedStrokes[0] == null) {
					savedStrokes.RemoveAt (0);
				} else {
					RemoveTrash ((GameObject) savedStrokes[0]);
				}
			}
		}
		}
		}
		
	}
	
	private void RemoveTrash (GameObject g) {
		// Destroy takes effect at the end of the frame, so g's name can still be read below.
		// QuickRemoval drops the oldest record, then the record matching g's name is removed as
		// well.
		Destroy (g);
		QuickRemoval ();
		RemoveStringFromSaveString (g);
		savedStrokes.Remove (g);
	}
	
	private void RemoveTrashList (List<GameObject> trash) {
		for (var i=trash.Count-1; i > 0; i--) {
			GameObject g = trash[i];
			Destroy (g);
			RemoveStringFromSaveString (g);
			savedStrokes.Remove (g);
			
		}
	}
	
	private void HeapCollector () {
		int strokes = 0;
		int index = 0;
		
		bool reachedEnd = false;
		
		if (savedStrokes != null) {
		if (savedStrokes.Count > 5) {
		while (!reachedEnd) {
			GameObject g = (GameObject) savedStrokes[index];
			
			if (g.name.Contains ("Screen" + wpScreenDragger.GetCurrentScreen())) {
				strokes++;
			}
			
			if (index == savedStrokes.Count-1) {
				reachedEnd = true;
			} else {
				index++;
			}
		}
		}
		}
		
		Debug.Log (strokes);
	}
	
	
	public void ResetStrokesFromPlayerPrefs () {
		// Clears both copies of the stroke string and puts the render queue counter back to 3, one
		// above the canvas at 2.
		savedStrokesString = string.Empty;
		PlayerPrefs.SetString (WallPaintMain.SAVELOAD_KEY_STRING, string.Empty);
		
		PlayerPrefs.SetInt ("WallPaintRQ", 3);
	}
	
	public static void ResetWallPaintGame () {
		// Static, so saved paint can be cleared without a WallPaintMain instance. A live instance
		// keeps its in-memory string, which its OnDestroy writes back.
		PlayerPrefs.SetString (SAVELOAD_KEY_STRING, string.Empty);
		
		PlayerPrefs.SetInt ("WallPaintRQ", 3);
	}
	
	protected void OnDestroy () {
		// Saves the in-memory strokes when this object is destroyed, then unloads assets that are
		// no longer referenced.
		SaveStrokes ();
		Resources.UnloadUnusedAssets();
	}
}
