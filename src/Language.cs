/// <summary>
/// Each name is a folder under Resources/Localization.
/// </summary>
public enum Language {
	sv,
	en,
	de,
}
