/*
 * Green-zone controller whose status check looks up the configured type, so its views show when
 * that status exists and the marker is in the green zone.
 */
using GameUI.Tools.BoolViewDelegates;
using Game.PlayerStatuses;
using UnityEngine;
using Scripts.Utils;

namespace Game.UI.ActorMarkers.PlayerStatus
{

	public class SimplePlayerStatusWithGreenZoneController : PlayerStatusWithGreenZoneController
	{
		[SerializeField]
		private PlayerStatusType _statusType;

		public override PlayerStatusType StatusType
		{
			get { return _statusType; }
		}

		protected override bool HasStatus(IPlayerStatusManager playerStatusManager)
        {
            var status = playerStatusManager.SafeGetStatusByType(_statusType);
            return status != null;
        }
	}
}
