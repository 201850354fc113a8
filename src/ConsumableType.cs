/// <summary>
/// Cookie is first: a cookie read from a recipe is never given a type.
/// </summary>
public enum ConsumableType {
	Cookie,
	candy,
	pancake,
}
