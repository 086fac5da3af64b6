namespace Game.PlayerStatuses
{
	/// <summary>
	/// Dark zone rules shared by the battle markers.
	/// </summary>
	public static class DarkZonePlayerStatusHelper
	{
		/// <summary>
		/// True when both are outside any dark zone or both inside the same one; a missing manager
		/// counts as outside.
		/// </summary>
		public static bool InTheSameZone(IPlayerStatusManager first, IPlayerStatusManager second)
		{
			var firstZone = first.SafeGetStatusByType<DarkZonePlayerStatus>(PlayerStatusType.DarkZone);
			var secondZone = second.SafeGetStatusByType<DarkZonePlayerStatus>(PlayerStatusType.DarkZone);
			if (firstZone == null || secondZone == null)
			{
				return firstZone == secondZone;
			}
			return firstZone.ZoneId == secondZone.ZoneId;
		}
	}
}
