/*
 * Base for status markers whose views show only while the player has a status chosen by the
 * subclass and the actor marker is in the green zone. UpdatePlayerStatus re-checks the status and
 * listens for green-zone changes only while the status is present; later changes then refresh the
 * views through OnInGreenZoneChanged.
 */
using GameUI.Tools.BoolViewDelegates;
using Game.PlayerStatuses;
using UnityEngine;
using Scripts.Utils;

namespace Game.UI.ActorMarkers.PlayerStatus
{
	public abstract class PlayerStatusWithGreenZoneController : PlayerStatusController
	{
		[SerializeField]
		private ActorMarker _actorMarker;
		[SerializeField]
		private BoolViewDelegate[] _isActiveDelegates;
		/// <summary>
		/// manager has status with type
		/// </summary>
		private bool _hasStatus;
		private bool _isInGreenZone;
		
		public override void UpdatePlayerStatus(IPlayerStatusManager playerStatusManager)
		{
			// Removing the handler first means repeated calls never attach it more than once.
			_actorMarker.InGreenZoneChanged -= OnInGreenZoneChanged;
			_hasStatus = HasStatus(playerStatusManager);
			if (_hasStatus)
			{
				_actorMarker.InGreenZoneChanged += OnInGreenZoneChanged;
				// Without the status, the old green-zone value is kept, but the AND in
				// UpdateDelegates still hides the views.
				_isInGreenZone = _actorMarker.IsInGreenZone;
			}

			UpdateDelegates();
		}

		void OnDestroy()
		{
			if (_actorMarker != null)
			{
				_actorMarker.InGreenZoneChanged -= OnInGreenZoneChanged;
			}
		}

		private void OnInGreenZoneChanged(bool isInGreenZone)
		{
			_isInGreenZone = isInGreenZone;
			UpdateDelegates();
		}

		private void UpdateDelegates()
		{
			_isActiveDelegates.SetBool(_hasStatus && _isInGreenZone);
		}

		protected abstract bool HasStatus(IPlayerStatusManager playerStatusManager);
	}
}
