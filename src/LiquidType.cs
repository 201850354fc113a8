public enum LiquidType {
	Coffee,
	Lemonade,
	Empty,
	None,
}
