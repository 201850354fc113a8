using UnityEngine;

/// <summary>
/// Pippi's fall animation, and the helper arrows that show the side to push towards while she tilts.
/// </summary>
public class A0016_PippiAnim : MonoBehaviour {

	public bool falling = false;
	public GameObject fall;
	public float arrowAngle = 10f;

	private Renderer rightArrow;
	private Renderer leftArrow;
	private A0016_PippiController controller;

	private void Start() {
		rightArrow = GameObject.Find("Right_Help_Arrow").renderer;
		leftArrow = GameObject.Find("Left_Help_Arrow").renderer;
		controller = GameObject.Find("Mover").GetComponent<A0016_PippiController>();
	}

	private void Update() {
		if(falling || !controller.isHolding)
			return;
		// Leaning left, the pointer must go right, and the other way round.
		rightArrow.enabled = controller.GetTilt() < -arrowAngle;
		leftArrow.enabled = controller.GetTilt() > arrowAngle;
	}

	public void HideRightArrow() {
		rightArrow.enabled = false;
	}

	public void HideLeftArrow() {
		leftArrow.enabled = false;
	}
}
