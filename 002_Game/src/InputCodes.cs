/// <summary>
/// The game's input buttons, read through an IInputSource.
/// </summary>
public enum BCode
{
	Fire1,
	Fire2,
	Fire3,
	Fire4,
	FireAll,
	Menu,
	Cancel,
	SelectNextLocked
}

/// <summary>
/// The game's input axes, read through an IInputSource.
/// </summary>
public enum ACode
{
	Horizontal,
	Vertical,
	FireAll,
	Ability,
	LookX
}
