/// <summary>
/// Names the three places a going-back step can lead to.
/// </summary>
public enum GoBackTo {
	LogoScreen,
	PreviousLevel,
	PreviousRoom,
}
