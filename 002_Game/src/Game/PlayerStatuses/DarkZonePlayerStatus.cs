namespace Game.PlayerStatuses
{
	/// <summary>
	/// Being inside a dark zone; ZoneId tells which one.
	/// </summary>
	public class DarkZonePlayerStatus : IPlayerStatus
	{
		public DarkZonePlayerStatus(int zoneId, uint activeTo)
		{
			ZoneId = zoneId;
			ActiveTo = activeTo;
		}

		public PlayerStatusType Type { get { return PlayerStatusType.DarkZone; } }

		public uint ActiveTo { get; private set; }

		public int ZoneId { get; private set; }
	}
}
