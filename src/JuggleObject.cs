/*
 * Makes a thrown porcelain piece jump upward with spin when it is clicked or touched, and shatters
 * it into loose shards when it lands on the floor. Awake caches components, finds JuggleMain and
 * its GeneralSoundPlayer on the main camera, and spawns a separate click collider linked back to
 * this transform. Start registers the piece in JuggleMain's history and hides the Shards child
 * until it is needed. Each Update tracks vertical movement, then raycasts mouse or touch input
 * against the click collider to launch the piece. A Floor collision runs Explode, and OnDestroy
 * then removes the click collider.
 */
using UnityEngine;

public class JuggleObject : MonoBehaviour {
	
	Transform myTransform;
	GameObject myGameObject;
	Rigidbody myRigidbody;
	
	/// <summary>
	/// Reset value, written again whenever the mouse is released; a launching touch stores its
	/// finger id here as a string.
	/// </summary>
	string lastTouchId = "outrageous";
	/// <summary>
	/// Latched after a hit, so a held button launches only once; the mouse branch clears it on
	/// release.
	/// </summary>
	bool clicked = false;
	
	/// <summary>
	/// LoungeUpWards writes the current position and Update copies it here at the end of every
	/// frame, so at the next launch this holds the position of the previous launch.
	/// </summary>
	Vector3 lastKineticPosition = Vector3.zero;
	Vector3 currentKineticPosition = Vector3.up;
	
	
	/// <summary>
	/// Spin in degrees per second around z; the spawner sets a random start value and each tap adds
	/// its horizontal offset.
	/// </summary>
	public float rotationalFactor = 0;
	
	private float kineticTracker = 0;
	/// <summary>
	/// True when the height did not rise since the last frame (falling or still), false when
	/// rising.
	/// </summary>
	private bool kineticDirection = false;
	
	/// <summary>
	/// Cleared once JuggleMain reports game over; it also stops Explode from reporting the break.
	/// </summary>
	bool clickAble = true;
	
	GameObject shardPrefab;
	
	JuggleMain jm;
	GeneralSoundPlayer gsp;
	
	public GameObject juggleClickColliderPrefab;
	private GameObject clickCollider;
	
	void Awake(){
		myTransform = transform;
		myGameObject = gameObject;
		myRigidbody = myGameObject.rigidbody;
		
		jm = Camera.main.gameObject.GetComponent<JuggleMain>();
		gsp = jm.gameObject.GetComponent<GeneralSoundPlayer>();
		
		CreateClickCollider();
	}
	
	/// <summary>
	/// The Shards child must exist, because .gameObject is read straight from the lookup; its
	/// renderers stay off until the piece explodes.
	/// </summary>
	GameObject FindShardsAndMakeEmNotRender(){
		
		GameObject g = myTransform.FindChild("Shards").gameObject;
		
		Renderer[] r = g.GetComponentsInChildren<Renderer>();
		foreach(Renderer rr in r){
			rr.enabled = false;	
		}
		return g;
	}
	
	void Start(){
		// JuggleObjectSpawner scans this history for live pieces to decide whether to throw at
		// once.
		jm.AddToJuggleObjectHistory(myGameObject);
		shardPrefab = FindShardsAndMakeEmNotRender();
	}
	
	void CreateClickCollider(){
		// Instantiated as its own object, not as a child, which is why OnDestroy has to destroy
		// it.
		clickCollider = Instantiate(juggleClickColliderPrefab) as GameObject;
		clickCollider.GetComponent<JuggleClickCollider>().juggleObject = myTransform;
	}
	

	void Update(){
		// Runs before input handling so kineticDirection already reflects this frame's motion when
		// LoungeUpWards reads it.
		TrackKinetics();
		
		if(clickAble){
			
			// Input is still handled for the rest of this frame; the flag takes effect on the next
			// Update.
			if(Camera.main.gameObject.GetComponent<JuggleMain>().gameOver){
				clickAble = false;
			}
			// The mouse path runs only when there are no touches.
			if(Input.touches.Length == 0){
				if(Input.GetMouseButton(0)){
					RaycastHit hit;
					if(!clicked){
						if(Physics.Raycast(Camera.main.ScreenPointToRay (Input.mousePosition), out hit, 1000)){
							if(hit.collider.gameObject == clickCollider){
								LoungeUpWards(Input.mousePosition);
								jm.AddToClickCounter ();
								clicked = true;
							}
						}
					}
				}else if(clicked){
					clicked = false;
					lastTouchId = "outrageous";
				}
			}
			else{
				if(!clicked){
					// Only the first two touches are tested.
					for (int i = 0; i < Input.touches.Length; i++) {
						if(i < 2){
							RaycastHit hit;
							if(Physics.Raycast(Camera.main.ScreenPointToRay(Input.touches[i].position), out hit, 1000)){
								if(hit.collider.gameObject == clickCollider){
									if(!lastTouchId.Equals(Input.touches[i].fingerId)){
										lastTouchId = string.Empty+Input.touches[i].fingerId;
										LoungeUpWards(Input.touches[i].position);
										jm.AddToClickCounter ();
										clicked = true;
										// Stops after one launch, so a frame never pushes the
										// piece twice.
										break;
									}
								}
							}
						}
					}
				}	
			}
		}
		
		// Rotation continues after game over because it is outside the clickAble block.
		myTransform.Rotate(0,0,rotationalFactor*Time.smoothDeltaTime);
		
		
		lastKineticPosition = currentKineticPosition;
	}
	
	void TrackKinetics(){
		// Example: last height 10 and now 12 gives false (rising); now 8 gives true.
		if(kineticTracker < myTransform.position.y){
			kineticDirection = false;
		}else{
			kineticDirection = true;
		}
		kineticTracker = myTransform.position.y;
	}
	
		/// <summary>
		/// Chooses the push size: 525000 when falling or when this launch is farther from the
		/// origin than the last one; otherwise 400000 times (1 + 0.01 × difference). Example: last
		/// magnitude 300, current 200 gives difference 100, factor 2, so 800000.
		/// </summary>
		void LoungeUpWards(Vector3 iPos){
		
		currentKineticPosition = myTransform.position;
		
		// Difference of distances from the world origin, last minus current.
		float kineticMagnitude = (lastKineticPosition.magnitude - currentKineticPosition.magnitude);
		
		if(kineticDirection){
			myRigidbody.AddForce(RotationalSpin(iPos)*525000);
		}else{
			if(kineticMagnitude < 0){
				myRigidbody.AddForce(RotationalSpin(iPos)*525000);
			}else{
				kineticMagnitude *= 0.01f;
				kineticMagnitude += 1;
				
				myRigidbody.AddForce(RotationalSpin(iPos)*400000*kineticMagnitude);
			}
		}
	}
	
	/// <summary>
	/// Returns a mostly upward push that leans away from where the tap landed. Example: a tap 50
	/// world units right of the piece adds 50 to rotationalFactor and returns (-0.5, 1, 0).
	/// </summary>
	Vector3 RotationalSpin(Vector3 iPos){
	
		float tapX = Camera.main.ScreenToWorldPoint(iPos).x;
		
		tapX -= myTransform.position.x;
		
		rotationalFactor+= tapX;
		
		tapX *= -1;
		tapX *= 0.01f;
		
		return new Vector3(tapX, 1, 0);
	}
	
	void OnCollisionEnter(Collision col){
		// Collisions are told apart only by collider name or by whether the other object is
		// another JuggleObject.
		if(col.collider.name.Contains("Floor")){
			Explode();
		}else if(col.collider.gameObject.GetComponent<JuggleObject>() != null){
			gsp.Play (SFX.GetSFX("UnlocalizedSounds/Effects/Vas_krock"), 1f, Random.Range (.8f, 1.1f));
		}else if(col.collider.gameObject.name.Contains("Wall")){
			gsp.Play (SFX.GetSFX("UnlocalizedSounds/Effects/Vas_krock_2"), 1f, Random.Range (.9f, 1.1f));
		}
	}
	
	
	
	void Explode(){
		SetupExplosionPart();
		
		// Pieces that break after game over are not reported.
		if(clickAble) jm.IndicateThisGameObjectDestroy(myTransform.position, myGameObject);
		
		// Integer Range gives 0 to 4, so values 3 and 4 both reach the last clip.
		int rand = Random.Range (0, 5);
		
		if(rand == 0){
			gsp.Play (SFX.GetSFX("UnlocalizedSounds/Effects/Vas1"), 1f, 1f);
		}else if(rand == 1){
			gsp.Play (SFX.GetSFX("UnlocalizedSounds/Effects/Vas2"), 1f, 1f);
		}else if(rand == 2){
			gsp.Play (SFX.GetSFX("UnlocalizedSounds/Effects/Vas3"), 1f, 1f);
		}else{
			gsp.Play (SFX.GetSFX("UnlocalizedSounds/Effects/Vas4"), 1f, 1f);
		}
		
		Destroy(myGameObject);
	}
	
	void SetupExplosionPart(){
		// Detached first, because Destroy at the end would otherwise remove the shards along with
		// this object.
		shardPrefab.transform.parent = null;
		for (int i = 0; i < shardPrefab.transform.GetChildCount(); i++) {
			// Shard children must be named 1, 2, 3 and so on, matching loop index plus one.
			GameObject shardObject = shardPrefab.transform.FindChild (string.Empty + (i + 1)).gameObject;
			shardObject.transform.localScale *= 0.8f;
			// AddComponent runs JuggleShard.Awake at once, which adds the Rigidbody read a few
			// lines below.
			shardObject.AddComponent<JuggleShard>();
			shardObject.transform.position = myTransform.position;
			
			// Depth is scattered from 60 below to 180 above the piece's z; JuggleShard then
			// freezes z.
			Vector3 pos = new Vector3(myTransform.position.x, myTransform.position.y, Random.Range (myTransform.position.z-60, myTransform.position.z+180));
			
			shardObject.transform.position = pos;

			
			float force = 150000;
			
			Rigidbody sRb = shardObject.GetComponent<Rigidbody>();
			
			// Index 0 flies up with a random sideways push, 2 goes up-left, 3 up-right, 4
			// down-left, and 1 and any index from 5 go down-right.
			if(i == 0){
				sRb.AddForce(Random.Range (-10000f, 10000f),force,0);
			}else if(i == 2){
				sRb.AddForce(-force,force,0);
			}else if(i == 3){
				sRb.AddForce(force,force,0);	
			}else if(i == 4){
				sRb.AddForce(-force,-force,0);
			}else{
				sRb.AddForce(force,-force,0);
			}
		}
	}
	
	void OnDestroy(){
		// The HerrN object is optional; when it is present it plays its scared reaction.
		GameObject h = GameObject.Find ("HerrN");
		if(h != null){
			h.GetComponent<JuggleHerrN>().PlayScared();
		}
		Destroy(clickCollider);
	}
}
