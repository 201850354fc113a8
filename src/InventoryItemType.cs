/// <summary>
/// Names the three kinds of item that the inventory code uses.
/// </summary>
public enum InventoryItemType {
	Candy,
	Pancake,
	Bun,
}
