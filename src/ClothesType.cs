/// <summary>
/// Seven values: Bottom is 0, then three tops and three dresses by sleeve.
/// </summary>
public enum ClothesType {
	Bottom,
	Top_LongSleeve,
	Top_ShortSleeve,
	Top_Sleeveless,
	Dress_LongSleeve,
	Dress_ShortSleeve,
	Dress_Sleeveless,
}
