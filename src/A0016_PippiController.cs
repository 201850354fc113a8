using UnityEngine;

/// <summary>
/// Walks Pippi along the rope while the player holds her foot, from one end to the other. Her balance is a
/// tilt that grows by itself, sways at random and is pushed towards the side of the pointer; the hinge's
/// spring damper steadies it. Past the falling angle she falls.
/// </summary>
public class A0016_PippiController : MonoBehaviour {

	public GameObject pippi;
	public HingeJoint hinge;
	public bool fromLeftToRight = true;
	public bool isHolding = false;
	public float speed = 0f;
	public float walkSpeed = 60f;
	public float ropeLength = 700f;
	public float pushSpeed = 100f;
	public float ipadPushSpeed = 140f;
	public float forceMultiplier = 1f;
	public float fallingAngle = 45f;

	private Vector3 startPosition;
	private bool controlsEnabled = false;
	private bool physicsFrozen = true;
	private bool attached = false;
	private bool isFalling = false;
	private float tilt = 0f;
	private float tiltSpeed = 0f;
	private A0016_PippiAnim anim;

	private void Awake() {
		startPosition = transform.position;
	}

	private void Start() {
		anim = pippi.transform.FindChild("Pippi_Body/Body_Pivot/Pippi_FallAnim").GetComponent<A0016_PippiAnim>();
	}

	private void Update() {
		if(!controlsEnabled || physicsFrozen || isFalling)
			return;
		float dt = Time.deltaTime;
		if(isHolding) {
			speed = walkSpeed;
			float pointerX = Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
			float push = Application.platform == RuntimePlatform.IPhonePlayer ? ipadPushSpeed : pushSpeed;
			tiltSpeed += Mathf.Clamp((pointerX - pippi.transform.position.x) / 200f, -1f, 1f) * push * dt;
		}
		tiltSpeed += Mathf.Sin(tilt * Mathf.Deg2Rad) * forceMultiplier * 40f * dt;
		tiltSpeed += Random.Range(-1f, 1f) * forceMultiplier * 30f * dt;
		tiltSpeed /= 1f + hinge.spring.damper * dt;
		tilt += tiltSpeed * dt;
		transform.position += new Vector3((fromLeftToRight ? 1f : -1f) * speed * dt, 0f, 0f);
		if(attached)
			pippi.transform.position = new Vector3(transform.position.x, pippi.transform.position.y, pippi.transform.position.z);
		pippi.transform.localEulerAngles = new Vector3(0f, 0f, -tilt);
		if(Mathf.Abs(tilt) > fallingAngle)
			Fall();
	}

	private void Fall() {
		SetFallingState(true);
		isHolding = false;
		speed = 0f;
		DisableControls();
		anim.falling = true;
		anim.fall.animation.Play();
		Camera.main.GetComponent<A0016_GameController>().PlayFallingSound();
	}

	public void DisableControls() {
		controlsEnabled = false;
	}

	public void EnableControls() {
		controlsEnabled = true;
	}

	public bool CheckIfEndPos() {
		float walked = (transform.position.x - startPosition.x) * (fromLeftToRight ? 1f : -1f);
		return walked >= ropeLength;
	}

	/// <summary>
	/// Back upright at the start of the rope: a fall is over.
	/// </summary>
	public void ResetPosition() {
		transform.position = startPosition;
		SetFallingState(false);
		anim.falling = false;
		pippi.transform.position = new Vector3(startPosition.x, pippi.transform.position.y, pippi.transform.position.z);
		pippi.transform.localEulerAngles = Vector3.zero;
		tilt = 0f;
		tiltSpeed = 0f;
		speed = 0f;
		isHolding = false;
		ShowPippiPhysics(true);
	}

	public bool GetFallingState() {
		return isFalling;
	}

	public void SetFallingState(bool falling) {
		isFalling = falling;
	}

	public void FreezePhysics(bool freeze) {
		physicsFrozen = freeze;
	}

	public void AttachToPippi() {
		attached = true;
	}

	public void ShowPippiPhysics(bool show) {
		foreach(Renderer r in pippi.GetComponentsInChildren<Renderer>())
			if(!r.transform.IsChildOf(anim.transform))
				r.enabled = show;
	}

	/// <summary>
	/// Her tilt in degrees, to the right when above 0.
	/// </summary>
	public float GetTilt() {
		return tilt;
	}
}
