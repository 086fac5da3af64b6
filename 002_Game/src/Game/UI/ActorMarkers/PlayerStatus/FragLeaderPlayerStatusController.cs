/*
 * Shows frag-leader crowns with the actor's place and frag count, and hides the widget when there
 * is no status or the place is outside the visible range.
 */
using Game.PlayerStatuses;
using MVCS.View.PostCombat;
using Scripts.Utils;
using UnityEngine;

namespace Game.UI.ActorMarkers.PlayerStatus
{
	public class FragLeaderPlayerStatusController : PlayerStatusController
	{
		#region Inspector

		[SerializeField] PostCombatFreeForAllCrown _crown;
		[SerializeField] FreeForAllCrown _offscreenCrown;
		[SerializeField] int _visiblePlaceCount = 3;

		#endregion


		#region Properties

		public override PlayerStatusType StatusType { get { return PlayerStatusType.FragLeader; } }
		#endregion


		#region Methods

		public override void UpdatePlayerStatus(IPlayerStatusManager playerStatusManager)
		{
			// Without a FragLeader status the widget is deactivated and the crowns keep their old
			// values.
			var status = playerStatusManager.SafeGetStatusByType<FragLeaderPlayerStatus>(PlayerStatusType.FragLeader);
			if (status == null)
			{
				gameObject.SetActive(false);
				return;
			}

			var place = status.Place;
			var frags = status.Frags;

			if (_crown != null)
			{
				_crown.SetPlace(place, frags);
			}

			if (_offscreenCrown != null)
			{
				_offscreenCrown.SetPlace(place, frags);
			}

			// With the default 3, places 1 to 3 stay visible and place 4 hides the widget.
			gameObject.SetActive(place <= _visiblePlaceCount);
		}
		#endregion
	}
}
