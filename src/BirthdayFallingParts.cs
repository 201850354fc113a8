/*
 * A confetti piece thrown out when a good or bonus sweet is eaten. Awake gives it a random spin
 * and size. The spawner then calls SetPieceId or MakeBonus to tint or reskin it. Update spins it
 * and destroys it once it has fallen 200 units below the screen's south point.
 */
using UnityEngine;

public class BirthdayFallingParts : MonoBehaviour {
	
	private float rotationSpeed;
	private float endPoint;
	
	/// <summary>
	/// RGB values in 0..255, one set per good-sweet sprite id; SetColor scales them to 0..1.
	/// </summary>
	private float[] pieceColor0 = {255, 216, 0};
	private float[] pieceColor1 = {245, 136, 41};
	private float[] pieceColor2 = {56, 57, 58};
	private float[] pieceColor3 = {245, 136, 41};
	private float[] pieceColor4 = {101, 62, 31};
	private float[] pieceColor5 = {254, 192, 113};
	private float[] pieceColor6 = {0, 122, 174};
	private float[] pieceColor7 = {231, 47, 33};
	private float[] pieceColor8a = {255, 255, 255};
	private float[] pieceColor8b = {231, 47, 33};
	private float[] pieceColor9 = {101, 62, 31};
	
	private void Awake()
	{
		int randomDirection = -1 * Random.Range(0, 2);
		if(randomDirection == 0)
		{
			randomDirection = 1;
		}
		rotationSpeed = Random.Range(10, 60) * randomDirection;
		
		// Int Range, so the scale is 1, 2 or 3; MakeBonus replaces it.
		float scale = Random.Range(1, 4);
		transform.localScale = new Vector3(scale, scale, scale);
		
		endPoint = General.GetScrSouthPoint() - 200;
		
	}
	
	public void MakeBonus()
	{
		exSprite particleSprite = transform.FindChild("Piece").GetComponent<exSprite>();
		particleSprite.SetSprite(particleSprite.atlas, particleSprite.atlas.GetIndexByName("ParticleBonus"), false);
		
		// Bonus pieces are larger, with a scale of 5 to 9.
		float scale = Random.Range(5, 10);
		transform.localScale = new Vector3(scale, scale, scale);
	}
	
	public void SetPieceId(int _spriteId)
	{
		// Ids outside 0..9 leave the piece's color unchanged, and id 8 picks one of two colors at
		// random.
		if(_spriteId == 0)
		{
			SetColor(pieceColor0);
		}
		if(_spriteId == 1)
		{
			SetColor(pieceColor1);
		}
		if(_spriteId == 2)
		{
			SetColor(pieceColor2);
		}
		if(_spriteId == 3)
		{
			SetColor(pieceColor3);
		}
		if(_spriteId == 4)
		{
			SetColor(pieceColor4);
		}
		if(_spriteId == 5)
		{
			SetColor(pieceColor5);
		}
		if(_spriteId == 6)
		{
			SetColor(pieceColor6);
		}
		if(_spriteId == 7)
		{
			SetColor(pieceColor7);
		}
		if(_spriteId == 8)
		{
			if(Random.Range(0, 2) > 0)
			{
				SetColor(pieceColor8a);
			}
			else
			{
				SetColor(pieceColor8b);
			}
		}
		if(_spriteId == 9)
		{
			SetColor(pieceColor9);
		}
	}
	
	
	private void SetColor(float[] _newColor)
	{
		// For example, {245, 136, 41} becomes about (0.96, 0.53, 0.16) with full alpha.
		Color newColor = new Color(_newColor[0]/255, _newColor[1]/255, _newColor[2]/255, 1);
		transform.FindChild("Piece").GetComponent<exSprite>().color = newColor;	
	}
	
	private void Update()
	{
		transform.Rotate(Vector3.forward * rotationSpeed * Time.deltaTime);
		
		if(transform.position.y < endPoint)
		{
			DoDestroy();
		}
	}
	
	public void DoDestroy()
	{
		Destroy(gameObject);
	}
}
