/// <summary>
/// Saved by name with each decoration.
/// </summary>
public enum DecorationType {
	Ball,
	Candle,
	Classic,
	Cookie,
	Glitter,
	Special,
	Top1,
	Top2,
	Top3,
	Top4,
	Top5,
	Top6,
}
