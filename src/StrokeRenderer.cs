/*
 * Builds a flat ribbon mesh along a stroke's points, with two vertices per point drawn as one
 * triangle strip. CalculateMesh either resamples the input through a BezierPath or, after ReInit,
 * uses the points as given. It then sizes the per-point list and buffers through SetVertexCount,
 * copies positions, applies one width and has DoCalculate fill the vertex and UV arrays.
 * LateUpdate uploads those arrays to the mesh every frame until Stop is called, and
 * ReCalculateMesh does the same upload on demand. Start (when defaultInitiation is set), ReInit or
 * OutlineInit must create the point list and mesh before CalculateMesh runs.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

[RequireComponent(typeof(MeshFilter),typeof(MeshRenderer))]
public class StrokeRenderer : MonoBehaviour {
		
	public Vector3[] vertices;
	private List<CustomLineVertex> m_Points;
	/// <summary>
	/// Distance in local units used to shape both ends: the first vertex pair is pulled to this
	/// distance before the second point, and a short last segment is lengthened by it.
	/// </summary>
	private float INITIAL_AND_END_LENGTH = 3F;
	public List<Vector3> drawingPoints;
	/// <summary>
	/// Once Stop sets this, CalculateMesh and LateUpdate do nothing, so the last uploaded mesh
	/// stays frozen.
	/// </summary>
	bool stop;
	int render = 0;
	
	
	public float width = 15f;

	public Material mat;
	Mesh m_Mesh;
	int[] m_Indices;
	Vector2[] m_UVs;
	public bool dashed = false;
	public bool eraserType = false;
	Vector2[] eraserUvs = null;
	/// <summary>
	/// World bounds of the picked canvas, captured at initialisation; EraserUvs uses them to map
	/// vertices into the canvas's texture space.
	/// </summary>
	Bounds offsetBounds;
	public bool reInited = false;
		
	public List<Vector3> savedDrawingPoints;
	public bool allreadySaved = false;
	public bool defaultInitiation = true;
	public int renderQueue = 3;
	/// <summary>
	/// Set by ReInit; makes CalculateMesh draw the given points directly instead of resampling
	/// them.
	/// </summary>
	bool doNotRecalc = false;
		
		/// <summary>
		/// Setup happens here only while defaultInitiation is true; a caller that clears it before
		/// Start runs must call ReInit or OutlineInit instead.
		/// </summary>
		void Start () {
		
		if(defaultInitiation){
			m_Points = new List<CustomLineVertex>();
		
			m_Mesh = new Mesh();
			GetComponent<MeshFilter>().sharedMesh = m_Mesh;
			this.renderer.material = mat;
			offsetBounds = Camera.main.gameObject.GetComponent<WallPaintMain>().GetCurrentPickedCanvas().gameObject.renderer.bounds;
		}
	}
	
	/// <summary>
	/// doNotRecalc is set on every call, but the list, mesh and bounds are created only on the
	/// first call because of the reInited guard.
	/// </summary>
	public void ReInit(){
		doNotRecalc = true;
		if(!reInited){
		
		reInited = true;
		m_Points = new List<CustomLineVertex>();
		
			m_Mesh = new Mesh();
			GetComponent<MeshFilter>().sharedMesh = m_Mesh;
			this.renderer.material = mat;
			offsetBounds = Camera.main.gameObject.GetComponent<WallPaintMain>().GetCurrentPickedCanvas().gameObject.renderer.bounds;
		}
	
	}
	
	/// <summary>
	/// Unlike ReInit, this neither captures offsetBounds nor changes doNotRecalc.
	/// </summary>
	public void OutlineInit(){
		m_Points = new List<CustomLineVertex>();
		
		m_Mesh = new Mesh();
		GetComponent<MeshFilter>().sharedMesh = m_Mesh;
		this.renderer.material = mat;
	}

	public void Stop(){
		stop = true;
	}

	void OnDestroy(){
		// A mesh made in code is not freed with its object.
		Destroy(m_Mesh);
	}

	void DrawLine(List<Vector3> points){
		drawingPoints = points;
		SetLinePoints(points);
	}

	void BezierReduce(List<Vector3> points){
		BezierPath path = new BezierPath();
		path.SamplePoints(points, 0.5f, 7F, 0.33f);
		// From here drawingPoints holds the resampled path, not the raw input.
		drawingPoints = path.GetDrawingPoints2();
		SetLinePoints(drawingPoints);
	}
	
	void SetLinePoints(List<Vector3> drawingPoints){
		SetVertexCount(drawingPoints.Count);
		for (int i = 0; i < drawingPoints.Count; i++) {
			SetPosition(i, drawingPoints[i]);
		}
	}

	/// <summary>
	/// The order matters: the point list must be resized and positioned before SetAllWidths
	/// overwrites every per-point width, and both must be done before DoCalculate reads them.
	/// </summary>
	public void CalculateMesh(List<Vector3> points){
		if(!stop){
		if(!doNotRecalc){
		BezierReduce(points);
		}
		else {
			DrawLine(points);
		}
			
			SetAllWidths(width);

			gameObject.renderer.material.renderQueue = renderQueue;

			DoCalculate(Camera.main);
		}
	}
	
	/// <summary>
	/// For each segment from point i to i+1, vertices 2i and 2i+1 sit at point i minus and plus a
	/// side offset of half the width. Example: width 15, camera straight behind along -z, segment
	/// along +x; the cross product gives (0,1,0), so the pair lands at y -7.5 and +7.5.
	/// </summary>
	private void DoCalculate( Camera aCamera) {
		Vector3 camPos;
		Vector3 point1;
		Vector3 point2;

		Vector3 direction = Vector3.forward;
		
		camPos = transform.InverseTransformPoint(aCamera.transform.position);
		
		// The last point has no outgoing segment, so its pair is written inside the final
		// iteration, which then breaks out. With fewer than two points nothing is written.
		for (int i = 0; i < m_Points.Count - 1; i++) {
			point1 = camPos - m_Points[i].position;
			Vector3 side = point1.normalized;
			point2 = m_Points[i+1].position - m_Points[i].position;
			Vector3 offset = Vector3.Cross(point2, side);
			
			offset = offset.normalized;
			
			float width = m_Points[i].width/2;
			
			Vector3 normal;
			// The first segment is compared with Vector3.forward. Vector3.Angle returns 0 to 180,
			// so the first branch is taken only for turns sharper than a right angle.
			float vectorAngle = Vector3.Angle(direction,point2);
			
			if(vectorAngle > 90 && vectorAngle < 270){
				Vector3 normalPoint = point2.normalized - direction.normalized;
				normal = normalPoint.normalized/2*width;
				
			}
			else{
				normal = new Vector3(offset.x,offset.y,0).normalized * width;				
			}
			
			vertices[i*2]   =  m_Points[i].position - normal;
			vertices[i*2+1] =  m_Points[i].position + normal;
			
			// The first pair slides along the first segment so the ribbon starts no more than
			// INITIAL_AND_END_LENGTH before point 1. Example: a segment of length 10 moves the
			// pair 7 forward.
			if(i == 0){
				float mag = (m_Points[1].position - m_Points[0].position).magnitude;	
				if(mag > INITIAL_AND_END_LENGTH){	
					vertices[0]   += point2.normalized*(mag - INITIAL_AND_END_LENGTH);
					vertices[1] 	+= point2.normalized*(mag - INITIAL_AND_END_LENGTH);
				}
			}
			
			direction = point2;
			
			// The end pair reuses the last segment's offset, and a last segment shorter than
			// INITIAL_AND_END_LENGTH is extended by that amount along its direction.
			if(i == m_Points.Count - 2){

				vertices[i*2+2] =  m_Points[i+1].position - normal;
				vertices[i*2+3] =  m_Points[i+1].position + normal;
				
				if((m_Points[i+1].position - m_Points[i].position).magnitude < INITIAL_AND_END_LENGTH){
					vertices[i*2+2]   += point2.normalized*INITIAL_AND_END_LENGTH;
					vertices[i*2+3]    += point2.normalized*INITIAL_AND_END_LENGTH;
				}
				
	
				break;
			}
		}
		
		if(eraserType){
			m_UVs = EraserUvs();
		}
		else{
			// U runs from 0 at the first pair to 1 at the last pair. Interior pairs get i/Count
			// clamped to 0.1875..0.8125, so with 10 points, i=1 gives 0.1875 and i=5 gives 0.5. V
			// is 0 on one side and 1 on the other.
			for (int i = 0; i < m_Points.Count; i++) { 
				if(i == 0){
					m_UVs[0] = new Vector2(0,0);
					m_UVs[1] = new Vector2(0,1);
				}
				else if(i == m_Points.Count -1){
					
					m_UVs[i*2] = new Vector2(1,0);
					m_UVs[i*2+1] = new Vector2(1,1);
					break;
				}
				else{
					
					m_UVs[i*2]   = m_UVs[i*2+1] = new Vector2( Clamp((float)i / (float)m_Points.Count, 0.1875f, 0.8125f ),0);
					
									
					m_UVs[i*2+1].y = 1;
				}
			}
		}
	}
	
	/// <summary>
	/// Returns a new array sized like vertices. Each vertex is shifted by the gap between the
	/// screen's world-space left and bottom edges and the canvas bounds, converted to a viewport
	/// point and scaled by the ratio of screen extent to canvas half-size.
	/// </summary>
	Vector2[] EraserUvs(){	
		float xMax = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width,0,0)).x;
		float yMax = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width,Screen.height,0)).y;
		
		float xMin = Camera.main.ScreenToWorldPoint(new Vector3(0,Screen.height,0)).x;
		float yMin = Camera.main.ScreenToWorldPoint(new Vector3(0,0,0)).y;
		
		Vector2[] temp = new Vector2[vertices.Length];
		
		for(int i=0; i<vertices.Length; i++){
			Vector3 tempPos = vertices[i];
			tempPos.x += (xMin - offsetBounds.min.x);
			tempPos.y += (yMin - offsetBounds.max.y);
			
			float x = 0;
			float y = 0;
			
			x = (Camera.mainCamera.WorldToViewportPoint(tempPos).x * (xMax/offsetBounds.extents.x));
			y = Camera.mainCamera.WorldToViewportPoint(tempPos).y * (yMax/offsetBounds.extents.y) * 0.992f;

			temp[i] = new Vector2(x,y);
		}
		return temp;
	}
	
	float Clamp(float v1,float min,float max){	
		if(v1 < min){return min;}
		if(v1 > max){return max;}
		return v1;
	}
	
	/// <summary>
	/// Performs the same upload as LateUpdate but ignores stop, so a loaded stroke can be built
	/// once and then disabled.
	/// </summary>
	public void ReCalculateMesh(){
		m_Mesh.SetTriangleStrip(m_Indices,0);
		m_Mesh.vertices = vertices;		
		m_Mesh.uv = m_UVs;
			m_Mesh.RecalculateBounds();
			
			m_Mesh.RecalculateNormals();
	}
	
	/// <summary>
	/// Uploading every frame lets the mesh follow whatever CalculateMesh last wrote into the
	/// buffers.
	/// </summary>
	void LateUpdate() {
		if(!stop){
			m_Mesh.SetTriangleStrip(m_Indices,0);
			m_Mesh.vertices = vertices;		
			m_Mesh.uv = m_UVs;
			m_Mesh.RecalculateBounds();
			m_Mesh.RecalculateNormals();
		}
	}
	
	/// <summary>
	/// On first call with no point list this only creates storage and returns without sizing
	/// buffers. The point list then holds aCount points.
	/// </summary>
	public void SetVertexCount(int aCount) {
		if(m_Points == null){
			m_Points = new List<CustomLineVertex>();
			m_Mesh = new Mesh();
			return;
		}
		// New points take the current width field.
		while (m_Points.Count < aCount) {
			m_Points.Add( new CustomLineVertex(width));
		}
		if(m_Points.Count > aCount){
			m_Points.RemoveRange(aCount, m_Points.Count - aCount);
		}
		
		// All buffers are reallocated on each call. The strip indices are simply 0..2n-1,
		// alternating sides: 3 points give 6 vertices, indices 0 to 5 and four triangles.
		vertices = new Vector3[m_Points.Count * 2];
		m_Mesh.vertices = new Vector3[m_Points.Count * 2];
		m_Indices = new int[m_Points.Count * 2];
		m_UVs = new Vector2[m_Points.Count * 2];
		
		for(int i=0; i<m_Points.Count; i++){
			m_Indices[i*2] = i*2;
			m_Indices[i*2+1] = i*2+1;
		}
	}
	
	public void SetPosition(int aIndex, Vector3 aPosition) {
		// Out-of-range indices are ignored without error, as in SetWidth and SetColor.
		if(aIndex < 0 || aIndex >= m_Points.Count){
			return;
		}
		
		m_Points[aIndex].position = aPosition;
	}
	
	public void SetWidth(int aIndex, float aWidth) {		
		if(aIndex < 0 || aIndex >=  m_Points.Count){
			return;
		}
		m_Points[aIndex].width = aWidth;
	}
	
	public void SetColor(int aIndex, Color aColor) {		
		if(aIndex < 0 || aIndex >=  m_Points.Count){
			return;
		}
		m_Points[aIndex].color = aColor;
	}		
	
	public void SetAllWidths(float width){		
		// Storing the width as well means points added later by SetVertexCount start with it.
		this.width = width;		
		for(int i =0; i < m_Points.Count; i++){			
			SetWidth(i,width);			
		}		
	}		

	public void SetColor(Color aStart, Color aEnd) {
		for (int i = 0; i < m_Points.Count; i++) {
			// A single point takes the start colour.
			m_Points[i].color = Color.Lerp(aStart, aEnd, (float)i/(float)Mathf.Max(m_Points.Count-1, 1));
		}
	}
}
