/// <summary>
/// Target specials, numbered as SkeetShot.SpecialToString names them and switches on them.
/// </summary>
public enum SpecialType
{
	None = 0,
	Bubble = 1,
	Unique = 2,
	Duck = 3,
	DuckStart = 4,
	Rapid = 5,
	SlowTime = 6,
	HealthUp = 7,
	HealthDown = 8,
	Scatter = 9,
	Bomb = 10
}
