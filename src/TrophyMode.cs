/// <summary>
/// The trophy room's sets, in the order MenuBehaviour casts 0..2 to.
/// </summary>
public enum TrophyMode
{
	Trophies,
	Uniques,
	Guns
}
