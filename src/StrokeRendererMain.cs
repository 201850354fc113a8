/*
 * Turns held mouse input into painted strokes. While button 0 is down, world points on a fixed z
 * are appended to the shared points list, and LateUpdate passes that list to the current
 * StrokeRenderer every frame. Each new stroke takes a render queue from the PlayerPrefs key
 * WallPaintRQ and stores the next value, so later strokes draw above earlier ones. Finished
 * strokes are recorded in WallPaintMain.savedStrokes, and a press without movement becomes a
 * square dot. Saved stroke text is parsed back into strokes, either all at once for one screen or
 * one per frame through a coroutine. GetSavedPoints fills the same points list that drawing uses.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class StrokeRendererMain : MonoBehaviour {
	
	StrokeRenderer stroke;
	WallPaintScreenDragger wpScreenDragger;
	Vector2 lastScreenPosition;
	GameObject currentGameObject;
	Transform currentPickedCanvas;
	
	public List<Vector3> points;
	public List<Vector3> drawingPoints;
	
	public Color currentColor;
	
	public Texture2D currentBrush;
	
	/// <summary>
	/// True between strokes; the next press while it is set starts a new stroke.
	/// </summary>
	bool releasedStroke = true;
	
	public bool pauseDraw = false;
	
	/// <summary>
	/// Every drawn point is flattened onto this z.
	/// </summary>
	float zOffset = 0;
	
	Material unlitAlphaWithFade;
	
	public bool eraserType = false;
	
	public int currentRenderQueue = 3;
	
	protected void OnDestroy() {
		
		points.Clear();
		// This destroys only the StrokeRenderer component, not its GameObject.
		Destroy(stroke);
		
	}
	
	void Awake () {
	points = new List<Vector3>();
		currentPickedCanvas = Camera.main.gameObject.GetComponent<WallPaintMain>().GetCurrentPickedCanvas().transform;
		wpScreenDragger = GameObject.Find("DragBar").GetComponent<WallPaintScreenDragger>();
	}
	
	/// <summary>
	/// Disabling the previous renderer stops its per-frame uploads and leaves its mesh as last
	/// built; strokes set up through ReInit are left enabled. The queue is floored at 3 and stored
	/// one higher: a stored 0 gives this stroke 3 and saves 4.
	/// </summary>
	void AddNewStroke() {
	
		if(currentGameObject!=null){
		StrokeRenderer stroke = currentGameObject.GetComponent<StrokeRenderer>();
			if(!stroke.reInited){
				currentGameObject.GetComponent<StrokeRenderer>().enabled = false;
			}
		}
		
		currentRenderQueue = PlayerPrefs.GetInt("WallPaintRQ");
		if(currentRenderQueue < 3){
			currentRenderQueue = 3;
		}
		
		// IsLineOnScreenAndNotAllreadyLoaded later reads the screen number from the last character
		// of a saved name.
		currentGameObject = new GameObject("line"+currentRenderQueue+"Screen"+wpScreenDragger.GetCurrentScreen());
		stroke = currentGameObject.AddComponent<StrokeRenderer>() as StrokeRenderer;
		stroke.mat = SetupMaterial();
		stroke.mat.renderQueue = currentRenderQueue;
		stroke.renderQueue = currentRenderQueue;
		
		currentRenderQueue += 1;
		PlayerPrefs.SetInt("WallPaintRQ",currentRenderQueue);
	}
	
	/// <summary>
	/// One material is created lazily and returned to every caller; each call overwrites its colour
	/// with currentColor.
	/// </summary>
	Material SetupMaterial() {
	
		if(unlitAlphaWithFade==null){
			unlitAlphaWithFade = new Material( Shader.Find( "Unlit/UnlitAlphaWithFade" ) );
			unlitAlphaWithFade.mainTexture = Camera.main.GetComponent<WallPaintMain>().crayonBrush;
		}
		unlitAlphaWithFade.color = currentColor;
		return unlitAlphaWithFade;
	}
	
	/// <summary>
	/// Freezes the current stroke, empties the point buffer and saves the stroke unless it is
	/// marked allreadySaved. A new stroke is made only when a brush is set.
	/// </summary>
	void CreateLineRenderer() {
	
		if(stroke != null) {
			stroke.Stop();
			this.points.Clear();
			if(!stroke.allreadySaved){
			Camera.main.gameObject.GetComponent<WallPaintMain>().SaveStroke(currentGameObject);
			}
		}
		if(currentBrush != null){
			AddNewStroke();
			
		}
	}
	void CreateLineRenderer(List<Vector3> sdp) {
	
		if(stroke != null) {
			stroke.Stop();
			this.points.Clear();
			Debug.Log(currentGameObject.GetComponent<StrokeRenderer>().savedDrawingPoints.Count);
			Camera.main.gameObject.GetComponent<WallPaintMain>().SaveStroke(currentGameObject);
		}
		if(currentBrush != null){
			AddNewStroke();
		}
	}
	
	void Update () {
		if(!pauseDraw){
		ProcessInput();
		}
	}
	
	/// <summary>
	/// The whole point list is passed each frame, and the renderer rebuilds the mesh from scratch.
	/// </summary>
	void LateUpdate() {
		if(stroke != null && currentBrush != null) {
			stroke.CalculateMesh(points);
		}
	}
	
	/// <summary>
	/// True only when a ray from the pointer hits, within 1000 units, a collider under the picked
	/// canvas.
	/// </summary>
	bool CheckForDrawingSpace(){	
		bool enoughSpace = false;
		
		RaycastHit hit;
		if( Physics.Raycast( Camera.mainCamera.ScreenPointToRay( Input.mousePosition ), out hit, 1000.0f ) &&  hit.collider.transform.IsChildOf(currentPickedCanvas))	{
		enoughSpace = true;
		}
		return enoughSpace;
	
	}
	
	void ProcessInput() {
		
		if (Input.GetMouseButton(0)) {
			if(stroke == null || releasedStroke) {
				CreateLineRenderer();
				releasedStroke = false;
			}
			
			// Once a stroke has more than 30 drawing points, it is saved and a new one is started.
			// The new stroke is seeded with the old stroke's first five drawing points in reverse
			// order. They are copied first and added only after CreateLineRenderer, because that
			// call clears points.
			if(stroke != null && stroke.drawingPoints != null && stroke.drawingPoints.Count > 30){
				Vector3[] savedPoints = new Vector3[5];
				
				savedPoints[0] = stroke.drawingPoints[4];
				savedPoints[1] = stroke.drawingPoints[3];
				savedPoints[2] = stroke.drawingPoints[2];
				savedPoints[3] = stroke.drawingPoints[1];
				savedPoints[4] = stroke.drawingPoints[0];
				SaveStroke(stroke.gameObject);
				CreateLineRenderer();
				
				
				points.Add(savedPoints[0]);
				points.Add(savedPoints[1]);
				points.Add(savedPoints[2]);
				points.Add(savedPoints[3]);
				points.Add(savedPoints[4]);
			}
			
			Vector2 screenPosition = Input.mousePosition;
			// A pointer that has not moved adds no point.
			if (lastScreenPosition.Equals(screenPosition)) {
				return;
			}
			if(currentBrush != null){
				// The depth of 4 only fixes the projection; z is then replaced by zOffset.
				Vector3 worldPoint = Camera.main.ScreenToWorldPoint(new Vector3(screenPosition.x, screenPosition.y, 4));
				worldPoint.z = zOffset;
				points.Add(worldPoint);
				lastScreenPosition = screenPosition;
			}
			
		}
		if (Input.GetMouseButtonUp(0)) {
			// A press and release that produced no drawing points becomes a dot at the release
			// position.
			if(stroke != null && !releasedStroke && stroke.drawingPoints.Count == 0){
					CreateDot();
					Vector3 worldPoint = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 4));
					worldPoint.z = zOffset;
					stroke.drawingPoints.Add(worldPoint);
				}
			if(stroke != null && !releasedStroke){
				SaveStroke(stroke.gameObject);
			}
			releasedStroke = true;
			
		}
		
		if (Input.GetKeyDown(KeyCode.X)) {
			ClearLines();
		}
	}
	/// <summary>
	/// Adds g to WallPaintMain.savedStrokes unless it is already there.
	/// </summary>
	void SaveStroke(GameObject g){
	
		if(!Camera.main.gameObject.GetComponent<WallPaintMain>().savedStrokes.Contains(g)){
			Camera.main.gameObject.GetComponent<WallPaintMain>().savedStrokes.Add(g);
		}
		
	}
	
	/// <summary>
	/// Splits on '&amp;' and drops the last piece, so "a_...&amp;b_...&amp;" gives two strokes.
	/// Each stroke that belongs to screenNr and is not already loaded gets a new renderer. It is
	/// built as a dot (one point) or as a ribbon via ReInit, CalculateMesh and ReCalculateMesh. It
	/// is then disabled so the built mesh stays fixed, coloured, and marked as saved so
	/// CreateLineRenderer will not save it again.
	/// </summary>
	public void MakeAStroke(string loadedStroke,int screenNr){	
	string[] pieces = loadedStroke.Split("&"[0]);
	string[] wholeStrokes = new String[pieces.Length-1];
	
	for(int i = 0; i< wholeStrokes.Length; i++){
		wholeStrokes[i] = pieces[i];
	}
	
	for(int u = 0; u< wholeStrokes.Length;u++){
		string stroke = wholeStrokes[u];
		if(IsLineOnScreenAndNotAllreadyLoaded(GetSavedName(stroke),screenNr)){

			currentRenderQueue = PlayerPrefs.GetInt("WallPaintRQ");
			CreateLineRenderer();
			
			this.stroke.defaultInitiation = false;
			// GetSavedPoints appends to this same list, which CreateLineRenderer has just cleared
			// when a stroke existed.
			points = GetSavedPoints(stroke);
			Color savedColor = GetSavedColor(stroke);
			
			this.stroke.gameObject.name = GetSavedName(stroke);
			IsLineOnScreenAndNotAllreadyLoaded(this.stroke.gameObject.name,screenNr);
			if(points.Count == 1){			
				CrateLoadedDot(points[points.Count -1]);
			}
			else{
				
					this.stroke.ReInit();
					this.stroke.CalculateMesh(points);
					this.stroke.ReCalculateMesh();
			}
			this.stroke.enabled = false;
			this.stroke.gameObject.renderer.material.color = savedColor;
			SaveStroke(this.stroke.gameObject);
			this.stroke.allreadySaved = true;
		}
	}	
	}
	
	/// <summary>
	/// Example: "line5Screen2" with screenNr 2 is loadable if no saved stroke matches it. A name
	/// whose last character is not a digit makes Int32.Parse throw.
	/// </summary>
	bool IsLineOnScreenAndNotAllreadyLoaded(string s,int screenNr){
	bool loadable = false;
	
	if(Int32.Parse(""+s[s.Length-1]) == screenNr){
		if(!DoesLinesSceneContainThisName(s)){
			loadable = true;
			
		}
		else{loadable = false;}
	}
	else{loadable = false;}
	return loadable;
}	
	/// <summary>
	/// Matching is by substring, so a saved name that merely contains s counts as a match.
	/// </summary>
	bool DoesLinesSceneContainThisName(string s){
		foreach(GameObject g in Camera.main.gameObject.GetComponent<WallPaintMain>().savedStrokes){
			if(g.name.Contains(s)){
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Takes the text before the first '_'; with no '_' IndexOf gives -1 and Substring throws.
	/// </summary>
	string GetSavedName(string s){
		return s.Substring(0,s.IndexOf("_"));
	}
	
	/// <summary>
	/// Unlike MakeAStroke, this does no screen filtering. It starts the one-per-frame chain, and
	/// CreateLineRenderer runs immediately, before the first coroutine resumes.
	/// </summary>
	void LoadEverythingInItteration(string loadedStroke){
		string[] pieces = loadedStroke.Split("&"[0]);
		string[] wholeStrokes = new String[pieces.Length-1];
		
		for(int i = 0; i< wholeStrokes.Length; i++){
			wholeStrokes[i] = pieces[i];
		}
		if(wholeStrokes.Length > 0){
			ContinueItteration(wholeStrokes,0);
			
		}
			CreateLineRenderer();
	}
	
	void ContinueItteration(string[] strokes,int index){
		if(index < strokes.Length){
			StartCoroutine(LoadOnFly(strokes[index],index,strokes));
		}
	}
	
	/// <summary>
	/// Each run waits for the end of a frame, loads one stroke, leaves its renderer enabled and
	/// then starts the coroutine for the next index.
	/// </summary>
	IEnumerator LoadOnFly(string s, int index,string[] strokes){
		yield return new WaitForEndOfFrame();
			CreateLineRenderer();
			this.stroke.defaultInitiation = false;
			points = GetSavedPoints(s);
			Color savedColor = GetSavedColor(s);
			
			
			this.stroke.gameObject.name = points.Count + " aaanewbie" + index;
			if(points.Count == 1){			
				CrateLoadedDot(points[points.Count -1]);
			}
			else{
				
					this.stroke.ReInit();
					this.stroke.CalculateMesh(points);
					this.stroke.ReCalculateMesh();
					this.stroke.enabled = true;
			}
			this.stroke.gameObject.renderer.material.color = savedColor;

			SaveStroke(this.stroke.gameObject);
				ContinueItteration(strokes,index+1);
	
	}
	
	/// <summary>
	/// Example: "&lt;v&gt;(1,2,3)(4,5,6)&lt;/v&gt;" is cut to "&lt;v&gt;(1,2,3)(4,5,6)", trimmed of
	/// '&lt;', 'v' and '&gt;' at both ends, and stripped of ')' and ':', giving "(1,2,3(4,5,6".
	/// Splitting on '(' gives an empty first group, which is skipped, then two x,y,z triples. The
	/// points are appended to the points field, which is also what is returned.
	/// </summary>
	List<Vector3> GetSavedPoints(string s){		
		
		string pointsText = s.Substring(s.IndexOf("<v>"), s.IndexOf("</v>") - s.IndexOf("<v>"));
		
		pointsText = pointsText.Trim("<v>".ToCharArray());
		pointsText = pointsText.Replace(")", String.Empty);
		pointsText = pointsText.Replace(":", String.Empty);
		string[] groups = pointsText.Split("("[0]);
		
		for(int i = 0; i < groups.Length-1; i++){
		string group = groups[i+1];
		Vector3 newPoint = new Vector3(Single.Parse(group.Split(","[0])[0]),Single.Parse(group.Split(","[0])[1]),Single.Parse(group.Split(","[0])[2]));
		points.Add(newPoint);
		}
		return points;
	}
	
	/// <summary>
	/// Example: "&lt;c&gt;RGBA(1.000, 0.500, 0.000, 1.000)&lt;/c&gt;" becomes "1.000, 0.500, 0.000,
	/// 1.000", which is read as red, green, blue and alpha.
	/// </summary>
	Color GetSavedColor(string s){
		Color c;
		string colorText = s.Substring(s.IndexOf("<c>"), s.IndexOf("</c>") - s.IndexOf("<c>"));
		
		colorText = colorText.Trim("<c>".ToCharArray());
		colorText = colorText.Replace(")", String.Empty);
		colorText = colorText.Replace(":", String.Empty);
		colorText = colorText.Replace("RGBA(", String.Empty);
		
		
		c = new Color(Single.Parse(colorText.Split(","[0])[0]),Single.Parse(colorText.Split(","[0])[1]),Single.Parse(colorText.Split(","[0])[2]),Single.Parse(colorText.Split(","[0])[3]));
		
		return c;
	}
	
	/// <summary>
	/// Replaces the current stroke's mesh with a square at the pointer and records that single
	/// point in savedDrawingPoints.
	/// </summary>
	void CreateDot(){
			
		Vector2 screenPosition = Input.mousePosition;
		
		
		Vector3 worldPoint = Camera.main.ScreenToWorldPoint(new Vector3(screenPosition.x, screenPosition.y, 4));
		worldPoint.z = zOffset;
		stroke.GetComponent<MeshFilter>().mesh = CreateDotMesh(worldPoint);
		stroke.savedDrawingPoints = new List<Vector3>();
		stroke.savedDrawingPoints.Add(worldPoint);
	}
	
	/// <summary>
	/// Besides the square mesh, this gives the loaded dot the shared material and takes and
	/// advances the WallPaintRQ queue the same way AddNewStroke does.
	/// </summary>
	void CrateLoadedDot(Vector3 worldPosition){
			
		stroke.GetComponent<MeshFilter>().mesh = CreateDotMesh(worldPosition);
		stroke.renderer.material = SetupMaterial();
		stroke.drawingPoints = new List<Vector3>();
		stroke.drawingPoints.Add(worldPosition);
		
		
		stroke.savedDrawingPoints = stroke.drawingPoints;
		currentRenderQueue = PlayerPrefs.GetInt("WallPaintRQ");
		if(currentRenderQueue < 3){
			currentRenderQueue = 3;
		}
		stroke.renderer.material.renderQueue = currentRenderQueue;
		currentRenderQueue +=1;
		
		PlayerPrefs.SetInt("WallPaintRQ",currentRenderQueue);
	}
	
	Mesh CreateDotMesh(Vector3 vP){
	
		// Half-size is random, so each dot is a square 10 to 14 units wide.
		float a = UnityEngine.Random.Range(5f,7f);
		
		vP.z = Camera.main.transform.position.z;
		Mesh m = new Mesh();
    	Vector3 point1 = new Vector3(vP.x - a, vP.y + a, vP.z);
		Vector3 point2 = new Vector3(vP.x - a, vP.y - a, vP.z);
		Vector3 point3 = new Vector3(vP.x + a, vP.y - a, vP.z);
		Vector3 point4 = new Vector3(vP.x + a, vP.y + a, vP.z);
	
    	Vector3[] vertices = {point1,point2,point3,point4};
		// The corners end up at z 0 whatever z was passed in.
		vertices[0].z = 0;
		vertices[1].z = 0;
		vertices[2].z = 0;
		vertices[3].z = 0;
		
		// Reversed, the order is top-right, bottom-right, bottom-left, top-left, and the UVs below
		// map each corner to the matching texture corner.
		Vector3[] reversed = new Vector3[vertices.Length];
		reversed[0] = vertices[3];
		reversed[1] = vertices[2];
		reversed[2] = vertices[1];
		reversed[3] = vertices[0];
		m.vertices = reversed;
		
		m.triangles = new int[] {
        	0,1,2,       2,3,0
		};
		
		m.uv = new Vector2[]
     	{
     		new Vector2(1, 1),new Vector2(1, 0),new Vector2(0, 0),
      		new Vector2(0, 1)
     	};
		
		m.RecalculateBounds();
		m.RecalculateNormals();
		return m;
	}
	
	
	void RemoveAllStrokes(){
	
	}
	
	/// <summary>
	/// Clears the point buffer and starts a new stroke; strokes already drawn are saved by
	/// CreateLineRenderer, not removed.
	/// </summary>
	public void ClearLines() {
		this.points.Clear();
		CreateLineRenderer();
	}
}
