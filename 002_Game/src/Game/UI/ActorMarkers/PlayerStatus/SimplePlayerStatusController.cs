/*
 * Turns its views on when the player status manager holds a status of the configured type and off
 * otherwise, and reports that type as StatusType.
 */
using GameUI.Tools.BoolViewDelegates;
using Game.PlayerStatuses;
using UnityEngine;
using Scripts.Utils;

namespace Game.UI.ActorMarkers.PlayerStatus
{
	public class SimplePlayerStatusController : PlayerStatusController
	{
		[SerializeField]
		private BoolViewDelegate[] _isActiveDelegates;
		[SerializeField]
		private PlayerStatusType _statusType;

		public override PlayerStatusType StatusType
		{
			get { return _statusType; }
		}

		public override void UpdatePlayerStatus(IPlayerStatusManager playerStatusManager)
		{
			var status = playerStatusManager.SafeGetStatusByType(_statusType);
			_isActiveDelegates.SetBool(status != null);
		}
	}
}
