/// <summary>
/// Crit categories, where each value is a distinct power of two from 1 to 16.
/// </summary>
[System.Serializable]
public enum CritType
{
	WEAPON = 1,
	MOTION = 2,
	TOWER = 4,
	JUMPING = 8,
	TARGETING = 16,
}
