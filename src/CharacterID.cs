/// <summary>
/// Annika is pinned to 0; the rest follow up to LillaGubben at 4.
/// </summary>
public enum CharacterID {
	Annika = 0,
	Tommy,
	Pippi,
	HerrNilsson,
	LillaGubben,
}
