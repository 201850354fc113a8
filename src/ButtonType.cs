/// <summary>
/// One value, leftMouse, which is 0 and so the default.
/// </summary>
public enum ButtonType {
	leftMouse,
}
