/*
 * One soap bubble in the bubble game. Start picks its texture, size, spin and depth. An outside
 * blower grows it with updateSize and tints it with SetColor, and flyAway sends it drifting up and
 * to the left. Clicking a flying bubble pops it with a pitched sound and a two-frame animation.
 * Popping or drifting off screen destroys its parent BubbleContainer.
 */
using UnityEngine;
using System;
using System.Collections;

public class Bubble : MonoBehaviour {
	/// <summary>
	/// Shared by all bubbles; each Start lowers it by 0.0001 so every bubble gets its own depth.
	/// </summary>
	static float zDepth = -2.0f;
	
	private float rotationSpeed;
	private float xSpeed;
	private float ySpeed;
	public Texture[] textures;
	public Texture[] popTextures;
	
	/// <summary>
	/// The scale at which TimeToPop reports true, and also the margin past the screen edges before
	/// a bubble is removed.
	/// </summary>
	private float popSize = 240;
	
	private SoundManager soundManagerScript;
	
	private float[] redButton = {1, 0, 0};
	private float[] greenButton = {0, 1, 0};
	private float[] blueButton = {0, 0, 1};
	private float[] yellowButton = {1, 1, 0};
	private float[] purpleButton = {1, 0, 1};
	
	private System.Collections.ArrayList colorIndexes;
	
	private float[][] allColors;
	
	private float eastPoint;
	private float westPoint;
	private float northPoint;
	
	private void Awake()
	{
		allColors = new float[5][];
		allColors[0]=redButton;
		allColors[1]=greenButton;
		allColors[2]=blueButton;
		allColors[3]=yellowButton;
		allColors[4]=purpleButton;
		colorIndexes = new System.Collections.ArrayList();
	}
	
	private void Start()
	{
		int direction;
		int bubblegramIndex;
		float tmpScale;
		
		// One bubble in four takes a patterned texture from index 1 upward, with a larger minimum
		// size of 70 against 40.
		if(UnityEngine.Random.Range(0, 4) == 0)
		{
			bubblegramIndex = UnityEngine.Random.Range(1, textures.Length);
			tmpScale = UnityEngine.Random.Range(70, 120);
		}
		else
		{
			bubblegramIndex = 0;
			tmpScale = UnityEngine.Random.Range(40, 120);
		}

		renderer.material.mainTexture = textures[bubblegramIndex];

		transform.localScale += new Vector3(tmpScale, tmpScale, tmpScale);

		// Stays off until flyAway, so a bubble that is still growing can't be clicked.
		collider.enabled = false;

		direction = -1 * UnityEngine.Random.Range(0, 2);
	
		if(direction == 0)
		{
			direction = 1;
		}
		
		rotationSpeed = UnityEngine.Random.Range(20, 80) * direction;
		
		eastPoint = General.GetScrEastPoint() + popSize;
		westPoint = General.GetScrWestPoint() - popSize;
		northPoint = General.GetScrNorthPoint() + popSize;
		
		zDepth -= 0.0001f;
		
		transform.Translate(0, 0, zDepth);
		
		GameObject soundManager = GameObject.Find("soundManager");
		soundManagerScript = soundManager.GetComponent<SoundManager>();
		
		InputManager.Instance.ThrowMouseEvent += Clicked;
	}
	
	private void Update()
	{	
		transform.Translate(xSpeed, ySpeed, 0.0f, Space.World);
		transform.Rotate(Vector3.forward * rotationSpeed * Time.deltaTime);
		if(transform.position.x > eastPoint || transform.position.x < westPoint || transform.position.y > northPoint)
		{
			transform.parent.gameObject.GetComponent<BubbleContainer>().destroyObject();
		}
	}
	
	public void SetColor(int _colorIndex)
	{
		// Color indexes are kept as a set, so a repeated index doesn't count twice.
		if(!colorIndexes.Contains(_colorIndex))
		{
			colorIndexes.Add(_colorIndex);
		}
		
		float[] tmpColor = {0, 0, 0};
		
		for(int i = 0; i < colorIndexes.Count; i++)
		{
			int tmpColorIndex = (int)colorIndexes[i];
			
			tmpColor[0] += allColors[tmpColorIndex][0];
			tmpColor[1] += allColors[tmpColorIndex][1];
			tmpColor[2] += allColors[tmpColorIndex][2];
		}
		
		for(int i = 0; i < tmpColor.Length; i++)
		{
			// Averages the colors, then maps them into 0.5..1, so red plus blue gives (0.5, 0,
			// 0.5) and then (0.75, 0.5, 0.75).
			tmpColor[i] = tmpColor[i]/colorIndexes.Count * 0.5f +0.5f;
		}
		
		renderer.material.color = new Color(tmpColor[0], tmpColor[1], tmpColor[2], 1);
	}
	
	public void updateSize(float _scale)
	{
		transform.localScale += new Vector3(_scale, _scale, _scale);
	}
	
	public bool TimeToPop()
	{
		bool response = false;
		
		if(transform.localScale.x >= popSize)
		{
			response = true;
		}
		
		return response;
	}
	
	public void flyAway()
	{
		// Speeds are per frame: 0.06 to 1.04 units, leftward in x and upward in y.
		xSpeed = (0.05f + (UnityEngine.Random.Range(1, 100) / 100f)) * -1.0f;
		ySpeed = 0.05f + (UnityEngine.Random.Range(1, 100) / 100f);
		
		collider.enabled = true;
	}
	
	private void Clicked(GameObject _gameObject, MouseEventType _mouseEventType, ButtonType _buttonType, RaycastHit _raycastHit)
	{
		if (_gameObject == gameObject && _mouseEventType == MouseEventType.IsClicked)
		{
			popBubble();
		}
	}
	
	public void popBubble()
	{
		soundManagerScript.playSound(GetPitch());
		// Turned off so a second click can't pop the bubble again during the animation.
		collider.enabled = false;

		StartCoroutine(PlayPop());
	}

	private IEnumerator PlayPop()
	{
		renderer.material.mainTexture = popTextures[0];

		yield return new WaitForSeconds(0.05f);
		
		renderer.material.mainTexture = popTextures[1];

		yield return new WaitForSeconds(0.05f);

		transform.parent.gameObject.GetComponent<BubbleContainer>().destroyObject();
	}
	
	private float GetPitch()
	{
		float pitch = transform.localScale.x;
		
		// Bubbles with a scale above 150 sound an octave lower, at pitch 0.5.
		if(pitch > 150)
		{
			pitch = 0.5f;
		}
		else
		{
			pitch = 1;
		}
		
		return pitch;
	}
	
	private void OnDestroy()
	{
		InputManager.Instance.ThrowMouseEvent -= Clicked;
	}
}
