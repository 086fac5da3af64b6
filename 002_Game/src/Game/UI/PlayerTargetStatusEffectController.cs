/*
 * Shows the status effect on the player's current target in a StatusEffectView. It follows a chain
 * of subscriptions: the player actor, its ITargetController, then the target's
 * IStatusEffectTarget. Whenever a link changes, the handlers on the old object are removed before
 * the new one is subscribed, so only one target is watched at a time. The view shows the
 * highest-priority active effect kind from the config, always as an enemy. Added effects animate
 * only if they are the player's own and not an immunity, and avoided effects only if the reported
 * actor is the player actor.
 */
using UI.Battle.StatusEffects;
using UnityEngine;
using BattleMechs.Client.Game;
using Game.Actor;
using Game.Common;
using Game.Match;
using Game.Weapon;

namespace Game.UI
{
    public class PlayerTargetStatusEffectController : MonoBehaviour
    {
        [SerializeField]
        private StatusEffectView _statusEffectView;

        [SerializeField]
        private StatusEffectsConfig _statusEffectsConfig;

        private ITargetController _targetController;
        private IStatusEffectTarget _statusEffectTarget;

        private void OnEnable()
        {
            PlayerActor.InstanceChangedEvent += OnPlayerActorChanged;
            // Called right away so the view matches the current player without waiting for the
            // next instance change.
            OnPlayerActorChanged(PlayerActor.instance);
        }

        private void OnDisable()
        {
            if(_targetController != null)
            {
                _targetController.TargetChangedEvent -= OnTargetChanged;
            }

            if( _statusEffectTarget != null)
            {
                _statusEffectTarget.Changed -= OnStatusEffectsChanged;
                _statusEffectTarget.EffectAdded -= OnStatusEffectAdded;
                _statusEffectTarget.AvoidedEffectWithImmune -= OnEffectAvoided;
            }

            PlayerActor.InstanceChangedEvent -= OnPlayerActorChanged;
        }

        private void OnPlayerActorChanged(IActor player)
        {
            // Detaching from the previous controller first keeps a player swap from leaving two
            // controllers driving the view.
            if(_targetController != null)
            {
                _targetController.TargetChangedEvent -= OnTargetChanged;
            }

            _targetController = player.FindIface<ITargetController>();
            if(_targetController != null)
            {
                _targetController.TargetChangedEvent += OnTargetChanged;
                OnTargetChanged(_targetController.Target);
            }
            else
            {
                // With no target controller, the null target clears the watched effect target and
                // shows NoEffect.
                OnTargetChanged(null);
            }
        }

        private void OnTargetChanged(IAimTarget target)
        {
            // Stops animations still running for the previous target before the view switches to
            // the new one.
            _statusEffectView.StopAnimations();

            if(_statusEffectTarget != null)
            {
                _statusEffectTarget.Changed -= OnStatusEffectsChanged;
                _statusEffectTarget.EffectAdded -= OnStatusEffectAdded;
                _statusEffectTarget.AvoidedEffectWithImmune -= OnEffectAvoided;
            }

            _statusEffectTarget = target.FindIface<IStatusEffectTarget>();
            if( _statusEffectTarget != null)
            {
                _statusEffectTarget.Changed += OnStatusEffectsChanged;
                _statusEffectTarget.EffectAdded += OnStatusEffectAdded;
                _statusEffectTarget.AvoidedEffectWithImmune += OnEffectAvoided;
            }
            
            // Refreshes even when the new target has no status effects, so the view falls back to
            // NoEffect.
            OnStatusEffectsChanged();
        }

        private void OnStatusEffectsChanged()
        {
            var statusEffect = TargetStatusEffect(_statusEffectTarget);
            _statusEffectView.SetEffect(statusEffect, StatusEffectsConfig.RelationToPlayer.Enemy);
        }

        private void SetupStatusEffect()
        {
            var statusEffect = TargetStatusEffect(_statusEffectTarget);
            _statusEffectView.SetEffectWithoutAnimation(statusEffect, StatusEffectsConfig.RelationToPlayer.Enemy);
        }

        private EffectKind TargetStatusEffect(IStatusEffectTarget target)
        {
            // A null target maps to NoEffect. Otherwise the config picks the highest-priority kind
            // among the active effects.
            return target == null ? EffectKind.NoEffect : _statusEffectsConfig
                                        .GetHighestPlayerTargetPriorityKind(target.ActiveEffects);
        }

        private void OnStatusEffectAdded(IStatusEffect statusEffect)
        {
            var statusEffectKind = statusEffect.Kind;
            // Immunity kinds and effects not applied by the player are ignored, so only the
            // player's own hits animate.
            if(statusEffect.IsMine
               && !statusEffectKind.IsImmune())
            {
                _statusEffectView.EffectAdded(statusEffectKind);
            }
        }

        private void OnEffectAvoided(EffectKind statusEffect, IActor actor)
        {
            // Compares by reference, so the avoided-effect animation plays only for the current
            // player actor instance.
            if(ReferenceEquals(actor, PlayerActor.instance))
            {
                _statusEffectView.EffectAvoided(statusEffect);
            }
        }
    }
}
