namespace Game.PlayerStatuses
{
	/// <summary>
	/// The kinds of status a player's mech can carry in a match; a manager holds at most one of each.
	/// </summary>
	public enum PlayerStatusType
	{
		DarkZone,
		FragLeader,
		Jammer,
		MultiKill
	}
}
