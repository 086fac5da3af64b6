/*
 * Base for marker widgets that each handle one status type and refresh from a given status
 * manager.
 */
using Game.PlayerStatuses;
using UnityEngine;

namespace Game.UI.ActorMarkers.PlayerStatus
{
	public abstract class PlayerStatusController : MonoBehaviour
	{
		#region Mehotds

		public abstract PlayerStatusType StatusType { get; }

		public abstract void UpdatePlayerStatus(IPlayerStatusManager playerStatusManager);	
		#endregion
	}
}
