/// <summary>
/// Idle is first: the state of a consumer that nothing has fed.
/// </summary>
public enum ConsumerState {
	Idle,
	Consuming,
	Reacting,
}
