/*
 * Lets an actor marker's health bar show the actor's damage state only when the current show
 * setting allows it. The bar is fed a damage controller or null. While the marker holds an actor
 * of a watched type, the controller listens to the settings mail, to local player changes and to
 * the player's healer state. Each of these events re-evaluates what the bar gets. When the actor
 * is cleared or its type is not watched, all those subscriptions are dropped and the bar gets
 * null.
 */
using Game.Actor;
using Game.Core;
using Game.Damage;
using Game.Mail;
using GameUI;
using UnityEngine;
using Utils;
using GU = Game.Utils;

namespace Game.UI.ActorMarkers
{
	public class ActorMarkerHealthBarController : MonoBehaviour,
		IMailSubscriber<GameSettingUpdated<ActorMarkerHealthBarSettings>>
	{
		#region Inspector

		[SerializeField] ActorMarker _actorMarker;
		[SerializeField] HealthBarController _healthBarController;
		[SerializeField, GU.BitMask(typeof(MarkerType))] MarkerType _watchedTypes;

		#endregion


		#region Fields

		ActorMarkerHealthBarSettings.ShowSettings _showSetting;
		IHealerInfo _healerInfo;
		IDamageController _actorMarkerDamageController;

		#endregion


		#region Messages handling

		/// <summary>
		/// A settings change only replaces the cached show mode, then re-applies it to the bar.
		/// </summary>
		public void MailReceived(GameSettingUpdated<ActorMarkerHealthBarSettings> message)
		{
			_showSetting = message.Settings.ShowSetting;
			UpdateDamageController();
		}

		#endregion


		#region Unity

		void Awake()
		{
			_actorMarker.ActorChanged += OnMarkerActorChanged;
			OnMarkerActorChanged(_actorMarker.Actor);
		}

		void OnDestroy()
		{
			MailMessenger.Unsubscribe<GameSettingUpdated<ActorMarkerHealthBarSettings>>(this);
			PlayerActor.InstanceChangedEvent -= OnPlayerActorChanged;

			if (_healerInfo != null)
			{
				_healerInfo.HealerChanged -= OnHealerChanged;
			}

			if (_actorMarker != null)
			{
				_actorMarker.ActorChanged -= OnMarkerActorChanged;
			}
		}

		#endregion


		#region Non-public methods

		void OnMarkerActorChanged(IActor actor)
		{
			// Subscribe and unsubscribe both run on every actor change. The else branch removes
			// handlers added for a previous watched actor.
			if (actor != null && (_actorMarker.MarkerType & _watchedTypes) != 0)
			{
				_actorMarkerDamageController = Common.Iface.FindIface<IDamageController>(actor);
				_showSetting = ApplicationContext.GameSettingsManager.ActorMarkerHealthBarSettings.ShowSetting;
				MailMessenger.Subscribe<GameSettingUpdated<ActorMarkerHealthBarSettings>>(this);
				PlayerActor.InstanceChangedEvent += OnPlayerActorChanged;
				// Healer state is read from the local player, not from the marked actor, because
				// OnHealer mode depends on whether the player can heal others.
				_healerInfo = Common.Iface.FindIface<IHealerInfo>(PlayerActor.instance);
				if (_healerInfo != null)
				{
					_healerInfo.HealerChanged += OnHealerChanged;
				}
			}
			else
			{
				MailMessenger.Unsubscribe<GameSettingUpdated<ActorMarkerHealthBarSettings>>(this);
				PlayerActor.InstanceChangedEvent -= OnPlayerActorChanged;
				if (_healerInfo != null)
				{
					_healerInfo.HealerChanged -= OnHealerChanged;
				}
				_healerInfo = null;
				_actorMarkerDamageController = null;
			}

			UpdateDamageController();
		}

		/// <summary>
		/// Moves the healer subscription to the new local player, so OnHealer mode follows the
		/// current player.
		/// </summary>
		void OnPlayerActorChanged(IActor player)
		{
			if (_healerInfo != null)
			{
				_healerInfo.HealerChanged -= OnHealerChanged;
			}
			_healerInfo = Common.Iface.FindIface<IHealerInfo>(player);
			if (_healerInfo != null)
			{
				_healerInfo.HealerChanged += OnHealerChanged;
			}
			UpdateDamageController();
		}

		void OnHealerChanged()
		{
			UpdateDamageController();
		}

		/// <summary>
		/// Passing null rather than disabling the bar is how a disallowed or missing damage
		/// controller is expressed.
		/// </summary>
		void UpdateDamageController()
		{
			var damageController = IsAllowed() ? _actorMarkerDamageController : null;
			_healthBarController.SetDamageController(damageController);
		}

		/// <summary>
		/// Any unrecognised show mode falls through to false, as does OnHealer when the player has
		/// no healer info.
		/// </summary>
		bool IsAllowed()
		{
			switch (_showSetting)
			{
				case ActorMarkerHealthBarSettings.ShowSettings.On:
					return true;
				case ActorMarkerHealthBarSettings.ShowSettings.OnHealer:
					return _healerInfo != null && _healerInfo.CanHealOther;
				case ActorMarkerHealthBarSettings.ShowSettings.Off:
					return false;
			}
			return false;
		}
		#endregion
	}
}
