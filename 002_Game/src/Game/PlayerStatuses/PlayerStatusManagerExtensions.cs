namespace Game.PlayerStatuses
{
	/// <summary>
	/// Status lookups that accept a missing manager.
	/// </summary>
	public static class PlayerStatusManagerExtensions
	{
		/// <summary>
		/// The status of this type; null when the manager is null or holds none.
		/// </summary>
		public static IPlayerStatus SafeGetStatusByType(this IPlayerStatusManager manager, PlayerStatusType type)
		{
			return manager != null ? manager.GetStatusByType(type) : null;
		}

		/// <summary>
		/// The status of this type as T; null when missing or of another class.
		/// </summary>
		public static T SafeGetStatusByType<T>(this IPlayerStatusManager manager, PlayerStatusType type) where T : class, IPlayerStatus
		{
			return manager.SafeGetStatusByType(type) as T;
		}
	}
}
