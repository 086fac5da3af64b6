/*
 * Shows the dark-zone status when the marked actor is not in the same zone as the local player.
 */
using Game.Actor;
using Game.PlayerStatuses;

namespace Game.UI.ActorMarkers.PlayerStatus
{
	public class DarkZonePlayerStatusController : PlayerStatusWithGreenZoneController
	{
		#region Properties

		public override PlayerStatusType StatusType { get { return PlayerStatusType.DarkZone; } }
		#endregion


		#region Non-public methods

		/// <summary>
		/// The player's manager is looked up on each call rather than cached.
		/// </summary>
		protected override bool HasStatus(IPlayerStatusManager playerStatusManager)
		{
			return !DarkZonePlayerStatusHelper.InTheSameZone(playerStatusManager,
				Common.Iface.FindIface<IPlayerStatusManager>(PlayerActor.instance));
		}
		#endregion
	}
}
