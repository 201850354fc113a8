/// <summary>
/// Bday_GameControl casts the step number to this, so the order is the game's.
/// </summary>
public enum BdayGameState {
	Intro,
	ChooseToy,
	ChooseWrapping,
	ChooseBow,
	Outro,
}
