/*
 * Spawns a Znark from the prefab held by StayAwakeMain every 0.35 seconds. The object's exact name
 * picks one of four node-path prefabs; the first spawn for that name instantiates the path once
 * and hides its renderers, and every spawn is parented to it so Znark can walk its nodes.
 */
using UnityEngine;

public class Znarkningar : MonoBehaviour {
	
	private GameObject myGameObject;
	private Transform myTransform;
	
	private GameObject znarkZ;
	
	private float znarkFq = 0.35f;
	
	private float timer;
	
	private GameObject annikaNodes;
	private GameObject tommyNodes;
	private GameObject pippiNodes;
	private GameObject herrNilssonNodes;
	
	// Use this for initialization
	void Start () {
		myGameObject = gameObject;
		myTransform = transform;
		znarkZ = Camera.main.gameObject.GetComponent<StayAwakeMain>().znarkzPrefab;
	}
	
	// Update is called once per frame
	void Update () {
		// The timer starts at 0, so the first frame only pushes it below zero and the first spawn
		// comes on the second frame; after that, one spawn follows each 0.35 s countdown, give or
		// take a frame.
		if(timer < 0) {
			timer = znarkFq;
			SummonZnark();
		} else {
			timer -= Time.deltaTime;
		}
	}
	
	void SummonZnark () {
		GameObject newZnark = (GameObject)Instantiate(znarkZ);
		
		if(myGameObject.name.Equals("HerrNilssonSleeping")) {
			if (herrNilssonNodes == null) {
				herrNilssonNodes = (GameObject)Instantiate(Camera.main.GetComponent<StayAwakeMain>().herrNilssonNodesPrefab);
				TurnRender(false, herrNilssonNodes);
			}
			newZnark.transform.parent = herrNilssonNodes.transform;
		} else if(myGameObject.name.Equals("AnnikaSleeping")) {
			if (annikaNodes == null) {
				annikaNodes = (GameObject)Instantiate(Camera.main.GetComponent<StayAwakeMain>().annikaNodesPrefab);
				TurnRender(false, annikaNodes);
			}
			newZnark.transform.parent = annikaNodes.transform;
		} else if(myGameObject.name.Equals("TommySleeping")) {
			if (tommyNodes == null) {
				tommyNodes = (GameObject)Instantiate(Camera.main.GetComponent<StayAwakeMain>().tommyNodesPrefab);
				TurnRender(false, tommyNodes);
			}
			newZnark.transform.parent = tommyNodes.transform;
		} else if(myGameObject.name.Equals("PippiSleeping")) {
			if (pippiNodes == null) {
				pippiNodes = (GameObject)Instantiate(Camera.main.GetComponent<StayAwakeMain>().pippiNodesPrefab);
				TurnRender(false, pippiNodes);
			}
			newZnark.transform.parent = pippiNodes.transform;
		}
		
		// Parenting comes before adding Znark because Znark's Start reads its parent as the node
		// container.
		newZnark.AddComponent<Znark>();
	}
	
	void TurnRender (bool boolean, GameObject g) {
		Renderer[] rs = g.GetComponentsInChildren<Renderer>();
		foreach (Renderer r in rs) {
			r.enabled = boolean;
		}
	}
	
	Transform GetHeadOfTransform () {
		// Falls back to its own transform when no object named Head is found;
		// GetComponentsInChildren includes this object itself.
		Transform au = myTransform;
		Component[] cs = myGameObject.GetComponentsInChildren<Component>();
		foreach (Component s in cs) {
			if(s.gameObject.name.Equals("Head")) {
				au = s.transform;
				break;
			}
		}
		return au;
	}
}
