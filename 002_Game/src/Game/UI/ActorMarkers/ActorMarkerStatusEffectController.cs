/*
 * Drives a marker's status-effect icon from the marked actor's effects, but only when the config
 * is enabled. That gate is checked in both Start and OnDestroy, so the subscriptions come and go
 * as a pair. Several triggers re-evaluate the highest-priority effect for the current screen side:
 * the marked actor's effect events, marker screen-state changes, the local player's target changes
 * and the player-dealt-damage mail. Visibility depends on each effect kind's settings, which give
 * its appearance reason, whether it shows off screen and who it is visible for.
 */
using BattleMechs.Client.Game;
using Game.Actor;
using Game.Mail;
using Game.Match;
using Game.Weapon;
using UnityEngine;
using UI.Battle.StatusEffects;

namespace Game.UI.ActorMarkers
{
	public class ActorMarkerStatusEffectController : MonoBehaviour,
		IMailSubscriber<PlayerDealedDamageMessage>
	{
		#region Inspector

		[SerializeField] StatusEffectView _statusEffectView;
		[SerializeField] ActorMarker _actorMarker;
		[SerializeField] StatusEffectsConfig _statusEffectsConfig;

		#endregion


		#region Fields

		IStatusEffectTarget _statusEffectTarget;
		ITargetController _targetController;

		#endregion


		#region Properties

		/// <summary>
		/// Chosen by the config from the active effects for the marked mech. It is null when the
		/// actor exposes no effect target.
		/// </summary>
		IStatusEffect HighestPriorityActiveEffect
		{
			get
			{
				if (_statusEffectTarget == null)
				{
					return null;
				}

				return _statusEffectsConfig.GetHighestActorMarkerPriorityKind(Target, _statusEffectTarget.ActiveEffects);
			}
		}

		Mech Target
		{
			get
			{
				return _actorMarker.Actor as Mech;
			}
		}

		ScreenState CurrentScreenState
		{
			get
			{
				return _actorMarker.ScreenState;
			}
		}
		#endregion


		#region Unity

		void Start()
		{
			if (!_statusEffectsConfig.Enabled)
			{
				return;
			}

			_actorMarker.ActorChanged += OnActorChanged;
			_actorMarker.ScreenStateChanged += OnScreenStateChanged;
			OnActorChanged(_actorMarker.Actor);

			MailMessenger.Subscribe<PlayerDealedDamageMessage>(this);

			PlayerActor.InstanceChangedEvent += OnLocalActorChanged;
			OnLocalActorChanged(PlayerActor.instance);
		}

		void OnDestroy()
		{
			if (!_statusEffectsConfig.Enabled)
			{
				return;
			}

			if (_actorMarker != null)
			{
				_actorMarker.ActorChanged -= OnActorChanged;
				_actorMarker.ScreenStateChanged -= OnScreenStateChanged;
			}
			UnsubscribeFromActor();

			MailMessenger.Unsubscribe<PlayerDealedDamageMessage>(this);

			// Called with null to detach from the player's target controller. This also runs one
			// last effect refresh.
			OnLocalActorChanged(null);
			PlayerActor.InstanceChangedEvent -= OnLocalActorChanged;
		}
		#endregion


		#region Non-public methods

		/// <summary>
		/// Moves the target-changed subscription to the new local player's target controller. The
		/// effect is refreshed in either case.
		/// </summary>
		void OnLocalActorChanged(IActor actor)
		{
			if (_targetController != null)
			{
				_targetController.TargetChangedEvent -= OnTargetChanged;
			}

			_targetController = Common.Iface.FindIface<ITargetController>(actor);
			
			if (_targetController != null)
			{
				_targetController.TargetChangedEvent += OnTargetChanged;
				OnTargetChanged(_targetController.Target);
			}
			else
			{
				OnTargetChanged(null);
			}
		}

		void OnActorChanged(IActor actor)
		{
			UnsubscribeFromActor();

			_statusEffectTarget = Common.Iface.FindIface<IStatusEffectTarget>(actor);
			// The view gets a getter rather than a value, so it can read the current
			// highest-priority effect later.
			_statusEffectView.Init(_actorMarker.MarkerType, () => HighestPriorityActiveEffect);
			SubscribeToActor();
		}

		void SubscribeToActor()
		{
			if (_statusEffectTarget != null)
			{
				_statusEffectTarget.Changed += OnStatusEffectsChanged;
				_statusEffectTarget.EffectAdded += OnStatusEffectAdded;
				_statusEffectTarget.AvoidedEffectWithImmune += OnEffectAvoided;
				// Applies the new actor's current effects straight away instead of waiting for the
				// first change event.
				OnStatusEffectsChanged();
			}
			else
			{
				_statusEffectView.StopAnimations();
			}
		}

		void UnsubscribeFromActor()
		{
			if (_statusEffectTarget != null)
			{
				_statusEffectTarget.Changed -= OnStatusEffectsChanged;
				_statusEffectTarget.EffectAdded -= OnStatusEffectAdded;
				_statusEffectTarget.AvoidedEffectWithImmune -= OnEffectAvoided;
			}
		}

		void OnScreenStateChanged(ScreenState screenState)
		{
			OnStatusEffectsChanged();
		}

		void OnTargetChanged(IAimTarget target)
		{
			OnStatusEffectsChanged();
		}

		void OnStatusEffectsChanged()
		{
			var activeEffect = HighestPriorityActiveEffect;

			// None is treated the same as no effect.
			if (activeEffect == null || activeEffect.Kind == EffectKind.None)
			{
				_statusEffectView.StopAnimations();
				return;
			}

			// Only kinds whose appearance reason is NewEffect are set here. Other kinds leave the
			// view unchanged rather than stopped.
			if (IsVisible(activeEffect.Kind, StatusEffectViewSettings.AppearanceReason.NewEffect))
			{
				_statusEffectView.SetEffect(activeEffect.Kind, CurrentScreenState);
			}
		}

		void OnStatusEffectAdded(IStatusEffect statusEffect)
		{
			var kind = statusEffect.Kind;
			// Immune kinds never animate as an added effect.
			if (!kind.IsImmune() && IsVisible(kind,
				StatusEffectViewSettings.AppearanceReason.NewEffect))
			{
				_statusEffectView.EffectAdded(statusEffect, CurrentScreenState);
			}
		}

		void OnEffectAvoided(EffectKind statusEffect, IActor actor)
		{
			// Only immunity avoidances caused by the local player are shown.
			if (actor == PlayerActor.instance && IsVisible(statusEffect))
			{
				_statusEffectView.EffectAvoided(statusEffect, CurrentScreenState);
			}
		}

		/// <summary>
		/// When the player deals damage, the current effect replays its added animation, provided
		/// its kind appears on HitForAffected.
		/// </summary>
		public void MailReceived(PlayerDealedDamageMessage message)
		{
			var activeEffect = HighestPriorityActiveEffect;

			if (activeEffect != null && activeEffect.Kind != EffectKind.None
				&& IsVisible(activeEffect.Kind,
					StatusEffectViewSettings.AppearanceReason.HitForAffected))
			{
				_statusEffectView.EffectAdded(activeEffect, CurrentScreenState);
			}
		}

		bool IsVisible(EffectKind kind, StatusEffectViewSettings.AppearanceReason reason)
		{
			var settings = _statusEffectsConfig.GetSettingsOrDefault(kind);
			return settings.Reason == reason && IsVisible(kind);
		}

		/// <summary>
		/// Kinds flagged ShowIfOutOfScreen pass the screen-side test even off screen. Every kind
		/// must still be visible for the marked mech.
		/// </summary>
		bool IsVisible(EffectKind kind)
		{
			var settings = _statusEffectsConfig.GetSettingsOrDefault(kind);
			var visibleByScreenState = CurrentScreenState == ScreenState.OnScreen
				|| settings.ShowIfOutOfScreen;
			return visibleByScreenState && settings.VisibleFor(Target);
		}
		#endregion
	}
}
