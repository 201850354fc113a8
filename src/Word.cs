/*
 * Lets the player drag a word with the mouse and drop it on the speech bubble. A click reported by
 * InputManager starts the drag and shifts the word 20 units down in z. Update then follows the
 * mouse in x and y. On release it restores z and raycasts: a hit on the bubble object passes the
 * word to SpeechBubble.hit. Any other release removes the word from the bubble and tweens it back
 * to where it started. setSpeechBubbleRef must have been called before the first release.
 */
using UnityEngine;

/// <summary>
/// This script is at the word prefab set up from Starter script.
/// Dragging the words is allowed.
/// </summary>
public class Word : MonoBehaviour
{	
	public Texture[] textures;
	private bool isDragged = false;
	private Vector3 originalPosition;
	private GameObject speechBubble;
	private SpeechBubble speechBubbleScript;
	private AudioClip audioClip;
	private int curseRanking;
	private float originalZ;
	
	void Start () 
	{
		// Captured in Start, so resetPosition always returns the word to its place in the scene.
		originalPosition = transform.position;
		originalZ = transform.position.z;
		
		transform.GetChild(0).gameObject.renderer.material.color = Color.black;
		
		InputManager.Instance.ThrowMouseEvent += new InputManager.MouseEventHandler(Dragged);
	}
	
	void Update () 
	{
		// The release check runs before the drag-follow step, so the word is not moved again on
		// the frame it is released.
		if(Input.GetMouseButtonUp(0) && isDragged)
		{
			// on release
			isDragged = false;
			
			// Undoes the 20-unit z shift made in Dragged before the drop is tested.
			transform.position = new Vector3(transform.position.x, transform.position.y, originalZ);
						
			RaycastHit[] hits;
			hits = Physics.RaycastAll(Camera.main.ScreenPointToRay(Input.mousePosition), 1000f);
			
			for(int i=0; i<hits.Length; i++) 
			{
				if(hits[i].collider.gameObject == speechBubble) 
				{
					speechBubbleScript.hit (this.gameObject);
					return;
				}
			}			

			// this is the situation where the word is not in speechbubble
			speechBubbleScript.removeWord(this.gameObject);
			resetPosition();
		}
		
		if(isDragged)
		{
			// while dragged
			float z = transform.position.z;
			Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			transform.position = new Vector3(mousePosition.x, mousePosition.y, z);
		}		
	}	
		
	
    public void resetPosition () 
  	{
   		// Only x and y are tweened; z was already restored on release.
   		iTween.MoveTo( gameObject, iTween.Hash("x", originalPosition.x, "y", originalPosition.y, "time", 0.2f, "easetype", iTween.EaseType.easeOutCubic ));
  	}
  	
  	public void SetAudioClip(AudioClip _audioClip)
  	{
  		audioClip = _audioClip;
  	}
  	
  	public AudioClip GetAudioClip()
  	{
  		return audioClip;
  	}
  	
  	public void setSpeechBubbleRef(GameObject _speechBubble)
  	{
  		speechBubble = _speechBubble;
  		speechBubbleScript = speechBubble.GetComponent<SpeechBubble>();
  	}
  	
  	public void setText(string _text)
  	{
  		transform.GetChild(0).gameObject.GetComponentInChildren<TextMesh>().text = _text;
  	}
  	
  	public void SetCurseRanking(int _curseRanking)
  	{
  		curseRanking = _curseRanking;
  	}
  	
  	public int GetCurseRanking()
  	{
  		return curseRanking;
  	}
  	
 	void OnDestroy()
	{
		InputManager.Instance.ThrowMouseEvent -= new InputManager.MouseEventHandler(Dragged);
	}

	void Dragged(GameObject _gameObject, MouseEventType _mouseEventType, ButtonType _buttonType, RaycastHit _raycastHit)
	{	
		if( _gameObject==gameObject && _mouseEventType==MouseEventType.IsClicked )
		{
			isDragged = true;			
			// The z offset lasts only while dragging and is reset to originalZ on release.
			transform.position = new Vector3( transform.position.x, transform.position.y, transform.position.z-20);		
		}
	} 
}
