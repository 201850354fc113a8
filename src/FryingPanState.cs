/// <summary>
/// Empty is first: a pan's state is never set before it is used.
/// </summary>
public enum FryingPanState {
	Empty,
	Filling,
	Frying,
	Idle,
	OffScreen,
}
