using UnityEngine;

/// <summary>
/// The lite version's materials that clip clothes and accessories to the character.
/// </summary>
public class Lite_ClipClothes : MonoBehaviour {
	public Material clothesClippingMaterial;
	public Material accessoriesClippingMaterial;
}
