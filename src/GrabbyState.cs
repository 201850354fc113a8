/// <summary>
/// Idle is first: the state of a grabby that nothing has touched.
/// </summary>
public enum GrabbyState {
	Idle,
	Grabbed,
	Returning,
	Inactive,
}
