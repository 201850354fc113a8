/// <summary>
/// Three values; NotFound is 0, so it is the default.
/// </summary>
public enum GameTriggerState {
	NotFound,
	Found,
	Unlocked,
}
