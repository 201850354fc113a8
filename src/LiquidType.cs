/// <summary>
/// Empty is first: a cup's liquid is never set before its first fill. None, which a drinker tests, is Empty.
/// </summary>
public enum LiquidType {
	Empty,
	Coffee,
	Lemonade,
	None = Empty,
}
