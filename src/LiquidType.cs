/// <summary>
/// Empty is first: a cup's liquid is never set before its first fill.
/// </summary>
public enum LiquidType {
	Empty,
	Coffee,
	Lemonade,
}
