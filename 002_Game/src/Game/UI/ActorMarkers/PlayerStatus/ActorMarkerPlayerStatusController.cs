/*
 * Updates a marker's player-status widgets from the status manager of the marked actor. It also
 * hides the marker when the actor is jammed or in a different dark zone from the local player. The
 * local player's manager is tracked only while the actor has one, and only its DarkZone changes
 * are used. An actor change refreshes every status controller and then rebuilds the player-side
 * subscriptions. Later status events update only the controllers of the matching type.
 */
using Game.Actor;
using Game.PlayerStatuses;
using GameUI.Tools.BoolViewDelegates;
using UnityEngine;

namespace Game.UI.ActorMarkers.PlayerStatus
{
	public class ActorMarkerPlayerStatusController : MonoBehaviour
	{
		#region Inspector

		[SerializeField] ActorMarker _actorMarker;
		[SerializeField] BoolViewDelegate[] _invisibleDelegates;
		[SerializeField] PlayerStatusController[] _statusControllers;

		#endregion


		#region Non-serialized fields

		IPlayerStatusManager _actorStatusManager;
		IPlayerStatusManager _playerStatusManager;
		/// <summary>
		/// Cached in Awake so the same delegate instances are used for both adding and removing
		/// handlers.
		/// </summary>
		System.Action<IActor> _onActorChanged;
		System.Action<IActor> _onPlayerChanged;
		System.Action<PlayerStatusType> _onActorStatusChanged;
		System.Action<PlayerStatusType> _onPlayerStatusChanged;

		#endregion


		#region MonoBehaviour

		void Awake()
		{
			_onActorChanged = OnActorChanged;
			_onPlayerChanged = OnPlayerChanged;
			_onActorStatusChanged = OnActorStatusChanged;
			_onPlayerStatusChanged = OnPlayerStatusChanged;
		}

		void Start()
		{
			_actorMarker.ActorChanged += _onActorChanged;
			OnActorChanged(_actorMarker.Actor);
		}

		void OnDestroy()
		{
			if (_actorMarker != null)
			{
				_actorMarker.ActorChanged -= _onActorChanged;
			}
			PlayerActor.InstanceChangedEvent -= _onPlayerChanged;
			if (_actorStatusManager != null)
			{
				_actorStatusManager.Changed -= _onActorStatusChanged;
			}
			if (_playerStatusManager != null)
			{
				_playerStatusManager.Changed -= _onPlayerStatusChanged;
			}
		}
		#endregion


		#region Non-public methods

		void OnActorChanged(IActor actor)
		{
			if (_actorStatusManager != null)
			{
				_actorStatusManager.Changed -= _onActorStatusChanged;
			}
			_actorStatusManager = Common.Iface.FindIface<IPlayerStatusManager>(actor);

			if (_actorStatusManager != null)
			{
				_actorStatusManager.Changed += _onActorStatusChanged;
			}

			// Every controller is refreshed, even with a null manager, so widgets from a previous
			// actor are updated for the new one.
			ForceUpdateStatus(); //we need to update status here to make sure everything is displayed correctly

			UpdatePlayerSubscriptions();
		}

		void OnPlayerChanged(IActor player)
		{
			if (_playerStatusManager != null)
			{
				_playerStatusManager.Changed -= _onPlayerStatusChanged;
				_playerStatusManager = null;
			}

			// Without an actor manager there is nothing to compare zones against, so the player
			// manager stays cleared.
			if (_actorStatusManager == null)
			{
				return;
			}

			_playerStatusManager = Common.Iface.FindIface<IPlayerStatusManager>(player);

			if (_playerStatusManager != null)
			{
				_playerStatusManager.Changed += _onPlayerStatusChanged;
			}

			UpdateStatus(PlayerStatusType.DarkZone);
		}

		/// <summary>
		/// Always tears down first, so repeated actor changes never stack player subscriptions.
		/// </summary>
		void UpdatePlayerSubscriptions()
		{
			PlayerActor.InstanceChangedEvent -= _onPlayerChanged;
			if (_playerStatusManager != null)
			{
				_playerStatusManager.Changed -= _onPlayerStatusChanged;
				_playerStatusManager = null;
			}

			if (_actorStatusManager != null)
			{
				//We should subscribe to player manager only if we are subscribed to dest. actor manager	
				PlayerActor.InstanceChangedEvent += _onPlayerChanged;

				_playerStatusManager = Common.Iface.FindIface<IPlayerStatusManager>(PlayerActor.instance);
				if (_playerStatusManager != null)
				{
					_playerStatusManager.Changed += _onPlayerStatusChanged;
				}
			}
		}

		void OnActorStatusChanged(PlayerStatusType type)
		{
			UpdateStatus(type);
		}

		/// <summary>
		/// The player's own statuses matter only for the zone comparison.
		/// </summary>
		void OnPlayerStatusChanged(PlayerStatusType type)
		{
			if (type != PlayerStatusType.DarkZone)
			{
				return;
			}
			UpdateStatus(type);
		}

		void ForceUpdateStatus()
		{
			for (var i = 0; i < _statusControllers.Length; i++)
			{
				_statusControllers[i].UpdatePlayerStatus(_actorStatusManager);
			}
		}

		void UpdateStatus(PlayerStatusType type)
		{
			UpdateController(type);
			// Only Jammer and DarkZone affect invisibility. Other types update their controllers
			// only.
			if (type == PlayerStatusType.Jammer || type == PlayerStatusType.DarkZone)
			{
				UpdateInvisibility();
			}
		}

		void UpdateController(PlayerStatusType type)
		{
			for (var i = 0; i < _statusControllers.Length; i++)
			{
				var statusController = _statusControllers[i];
				if (statusController.StatusType == type)
				{
					statusController.UpdatePlayerStatus(_actorStatusManager);
				}
			}
		}

		void UpdateInvisibility()
		{
			// Invisible when the actor carries a Jammer status or the two managers are not in the
			// same zone.
			var isInvisible = _actorStatusManager.GetStatusByType(PlayerStatusType.Jammer) != null
				|| !DarkZonePlayerStatusHelper.InTheSameZone(_actorStatusManager, _playerStatusManager);
			_invisibleDelegates.SetBool(isInvisible);
		}
		#endregion
	}
}
