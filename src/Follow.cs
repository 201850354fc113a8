/*
 * Drags a decoration with one finger or the mouse and decides where it lands on release. Each
 * frame it moves the object by the pointer's world-space change since lastPos, keeping its z. On
 * release, a ray through the drop point that meets TreeCollider parents the decoration to the
 * tree, unless the tree is full. Otherwise, a tree top slides back to its start position and
 * stays, while any other decoration slides back, fades and is destroyed. Drops also trigger
 * sounds, the speech comments and a decorated-tree flag.
 */
using UnityEngine;
using System.Collections;

public class Follow : MonoBehaviour {

	/// <summary>
	/// The finger to follow, matched against Touch.fingerId every frame.
	/// </summary>
	public int touchID;
	private bool useMouse;
	/// <summary>
	/// Cleared when a return animation starts, so input no longer moves the object.
	/// </summary>
	private bool follow = true;
	private CT_PippiSpeeches _pippiSpeech;
	public Vector3 lastPos;

	void Start() {
        _pippiSpeech = Camera.main.GetComponent<CT_PippiSpeeches>();
		print("LAST POS " + lastPos);
	}

	void Update () {
        if(follow) {
            if(useMouse) {
                FollowMouse();
            } else {
                FollowTouch();
            }
        }
	}


	private void FollowMouse() {
		if(Input.GetMouseButtonUp(0)) {
			OnDrop(Input.mousePosition);
		} else {
			Vector3 newPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			UpdatePosition(newPos);
		}
	}

	private void FollowTouch() {
		// A stationary touch neither moves nor drops the decoration.
		for(int i = 0; i < Input.touchCount; i++) {
			if(Input.touches[i].fingerId == touchID) {
				// A cancelled touch drops as an ended one does.
				if(Input.touches[i].phase == TouchPhase.Ended || Input.touches[i].phase == TouchPhase.Canceled) {
					OnDrop(Input.touches[i].position);
				} else if(Input.touches[i].phase == TouchPhase.Moved) {
					Vector3 newPos = Camera.main.ScreenToWorldPoint(Input.touches[i].position);
					UpdatePosition(newPos);
				}		
			}
		}
	}
	
	private void UpdatePosition(Vector3 newPos) {
		// Example: with lastPos at (1,1) and the finger now at (1.5,0.8), the object moves by
		// (0.5,-0.2) and keeps its own z layer.
		Vector3 finalPos = newPos - lastPos;
		print(finalPos);
		transform.position = new Vector3(transform.position.x + finalPos.x, transform.position.y + finalPos.y, transform.position.z);

		lastPos = newPos;
	}

	private void OnDrop(Vector3 screenPos) {
		Ray ray = Camera.main.ScreenPointToRay(screenPos);

		// RaycastAll collects every hit along the ray, so colliders in front of TreeCollider do
		// not hide it.
		RaycastHit[] hits = Physics.RaycastAll(ray);
		bool shouldReturn = true;
		if(hits.Length > 0) {
			foreach(RaycastHit hit in hits) {
				if(hit.collider.gameObject.name == "TreeCollider") {
                    // childCount is read before this decoration is parented, so the flag is set
                    // once the tree already has 8 or more children.
                    if(ChristmasTree.treeTransform.childCount >= 8) {
                        PlayerPrefs.SetInt("DecoratedTree", 1);
                    }

					// At 500 children the tree counts as full: the decoration returns and the
					// tree-full comment plays.
					if(ChristmasTree.treeTransform.childCount < 500) {
						transform.parent = ChristmasTree.treeTransform;
						shouldReturn = false;

                        GameController.PlaySound(SFX.GetSFX("UnlocalizedSounds/Effects/Tree_decorations"));
                        _pippiSpeech.PlayRandomGeneralComment();
                    } else {
						shouldReturn = true;
                        _pippiSpeech.PlayTreeFullComment();
                    }
					break;
				}
			}
		}

		if(shouldReturn) {
			if(IsTop(GetComponent<Decoration>())) {
				StartCoroutine(ReturnToStartPosRoutine());
			} else {
				StartCoroutine(ReturnToBoxRoutine());
			}
		} else {
			// Only the Follow component is removed; the decoration stays on the tree as a child.
			Destroy(this);
		}
	}
    
    private bool IsTop(Decoration decoration) {
        string str = decoration.decorationType.ToString();
        print(str);
        if(str.StartsWith("Top")) {
            return true;
        }

        return false;
    }

	private bool DroppedOnTree(RaycastHit hit) {
		if(hit.collider.gameObject.name == "Tree") {
			Texture2D image = (Texture2D)hit.collider.gameObject.renderer.material.mainTexture;
			
			int x_coord = (int)(hit.textureCoord.x * image.width);
			int y_coord = (int)(hit.textureCoord.y * image.height);
			
			Color rgb = image.GetPixel(x_coord, y_coord);
			if(rgb.a > 0) {
				return true;
			}
		}

		return false;
	}

	IEnumerator ReturnToStartPosRoutine() {
		// Unparenting makes the animated position world-space, and the top no longer counts as a
		// tree child or gets saved with it.
		transform.parent = null;
		// The collider is off during the slide so the object cannot be picked up mid-flight.
		collider.enabled = false;
		follow = false;
		Vector3 fromPos = transform.position;
		Vector3 toPos = GetComponent<Decoration>().startPos;
		
		float t = 0f;
		
		Vector3 diff = fromPos - toPos;
		print("travel dist: " + diff.magnitude);

		while(t < 1f) {
			Vector3 newPos = Vector3.Lerp(fromPos, toPos, t);
			transform.position = newPos;
			
			yield return null;
			// t grows by twice the frame time, so the slide takes about half a second; at 60 fps t
			// rises by about 0.033 per frame.
			t += (Time.deltaTime * 2f);
		}
		
		// The loop ends before t reaches exactly 1, so the final position is snapped to the
		// target.
		transform.position = toPos;
		collider.enabled = true;
		Destroy(this);
	}
    
    IEnumerator ReturnToBoxRoutine() {
		print("RETURN TO BOX");
		collider.enabled = false;
		follow = false;
		Vector3 fromPos = transform.position;
		Vector3 toPos = GetComponent<Decoration>().startPos;
		
		float t = 0f;
		
		Vector3 diff = fromPos - toPos;
		print("travel dist: " + diff.magnitude);

		iTween.FadeTo(gameObject, 0f, 0.5f);
		while(t < 1f) {
			Vector3 newPos = Vector3.Lerp(fromPos, toPos, t);
			transform.position = newPos;
			
			yield return null;
			t += (Time.deltaTime * 2f);
		}

		// The whole object is destroyed once faded, so a non-top piece dropped off the tree is
		// gone rather than put back.
		Destroy(gameObject);
	}
}
