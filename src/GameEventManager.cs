/// <summary>
/// Game-wide events that scripts of different scenes listen to.
/// </summary>
public class GameEventManager {

	public delegate void ChangedLanguageEventHandler();
	public event ChangedLanguageEventHandler ChangedLanguageEvent;

	public delegate void ClickedPancakeToppingEventHandler();
	public event ClickedPancakeToppingEventHandler ClickedPancakeToppingEvent;

	private static GameEventManager instance;
	/// <summary>
	/// Created on first read and then shared by every caller.
	/// </summary>
	public static GameEventManager Instance {
		get {
			if(instance == null)
				instance = new GameEventManager();
			return instance;
		}
	}

	public void ThrowClickedPancakeToppingEvent() {
		// The null check lets it be thrown with no listeners, when it does nothing.
		if(ClickedPancakeToppingEvent != null)
			ClickedPancakeToppingEvent();
	}
}
