using System;

namespace Game.PlayerStatuses
{
	/// <summary>
	/// The statuses an actor carries; Changed tells which type was set, renewed or dropped.
	/// </summary>
	public interface IPlayerStatusManager
	{
		event Action<PlayerStatusType> Changed;

		/// <summary>
		/// The status of this type, or null when the actor has none.
		/// </summary>
		IPlayerStatus GetStatusByType(PlayerStatusType type);

		/// <summary>
		/// True while a status of this type is held and not yet expired.
		/// </summary>
		bool IsActive(PlayerStatusType type);
	}
}
