/*
 * Drives the status-effect display on an actor's screen marker. It follows the marker's current
 * actor, subscribes to that actor's IStatusEffectTarget, and shows the highest-priority active
 * effect in the variant chosen by the marker's relation to the player. One-shot animations for
 * added or avoided effects play only while the marker is on screen. Subscriptions are made in
 * OnEnable or on actor change and removed in OnDisable.
 */
using UI.Battle.StatusEffects;
using UnityEngine;
using Game.Common;
using Game.Match;
using Game.Match.Extensions;
using BattleMechs.Client.Game;
using Game.Actor;

namespace Game.UI
{
    public class ActorMarkerStatusEffectController : MonoBehaviour
    {
        [SerializeField]
        private StatusEffectView _statusEffectView;
        [SerializeField]
        private ActorMarker _actorMarker;
        [SerializeField]
        private StatusEffectsConfig _statusEffectsConfig;

        private IStatusEffectTarget _statusEffectTarget;

        #region MonoBehaviour

        private void OnEnable()
        {
            _actorMarker.ActorChanged += OnActorChanged;
            _actorMarker.StateChangedEvent += OnStateChanged;

            // Syncs to the actor the marker holds now rather than waiting for ActorChanged.
            OnActorChanged(_actorMarker.actor);
        }

        private void OnDisable()
        {
            _actorMarker.ActorChanged -= OnActorChanged;
            _actorMarker.StateChangedEvent -= OnStateChanged;

            if (_statusEffectTarget != null)
            {
                _statusEffectTarget.Changed -= OnStatusEffectsChanged;
                _statusEffectTarget.EffectAdded -= OnStatusEffectAdded;
                _statusEffectTarget.AvoidedEffectWithImmune -= OnEffectAvoided;
            }

            // Cleared so the next OnActorChanged has no previous target to unsubscribe from.
            _statusEffectTarget = null;
        }
        #endregion

        private void OnActorChanged(IActor actor)
        {
            // Handlers are removed from the previous actor's target first, so its effects no
            // longer reach this marker after the swap.
            if (_statusEffectTarget != null)
            {
                _statusEffectTarget.Changed -= OnStatusEffectsChanged;
                _statusEffectTarget.EffectAdded -= OnStatusEffectAdded;
                _statusEffectTarget.AvoidedEffectWithImmune -= OnEffectAvoided;
            }

            _statusEffectTarget = Iface.FindIface<IStatusEffectTarget>(actor);

            if (_statusEffectTarget != null)
            {
                _statusEffectTarget.Changed += OnStatusEffectsChanged;
                _statusEffectTarget.EffectAdded += OnStatusEffectAdded;
                _statusEffectTarget.AvoidedEffectWithImmune += OnEffectAvoided;

                OnStatusEffectsChanged();
            }
            else
            {

                // Without a status-effect target, the display is reset to None and running
                // animations stop.
                SetEffect(EffectKind.None);
                _statusEffectView.StopAnimations();
            }


        }

        private void OnStateChanged()
        {
            // Any state other than OnScreen stops animations, so they do not keep playing on a
            // marker that is not on screen.
            if (_actorMarker.State != ActorMarker.MarkerState.OnScreen)
            {
                _statusEffectView.StopAnimations();

            }
        }

        private void OnStatusEffectsChanged()
        {
            // StatusEffectsConfig decides which of the target's active effects is shown when
            // several are active at once.
            var priorityKind = _statusEffectsConfig.GetHighestPriorityKind(_statusEffectTarget.ActiveEffects);

            SetEffect(priorityKind);
        }
        
        private void OnStatusEffectAdded(IStatusEffect statusEffect)
        {
            var kind = statusEffect.Kind;

            //Effect show animation on Point of view
            if (_actorMarker.State == ActorMarker.MarkerState.OnScreen && statusEffect.IsMine && !(kind.IsImmune()))
            {
                _statusEffectView.EffectAdded(kind);
            }
        }

        private void OnEffectAvoided(EffectKind statusEffect, IActor actor)
        {
            //Effect avoided on mech animation
            if (actor == PlayerActor.instance && _actorMarker.State == ActorMarker.MarkerState.OnScreen)
            {

                _statusEffectView.EffectAvoided(statusEffect);


            }
        }

        private void SetEffect(EffectKind effectKind)
        {
            StatusEffectsConfig.RelationToPlayer relationToPlayer;

            // Friend and Squad map to their own relations. Enemy and any other marker type use the
            // Enemy relation.
            switch (_actorMarker.MarkerType)
            {
                case MarkerTypes.Friend:
                    relationToPlayer = StatusEffectsConfig.RelationToPlayer.Friend;
                    break;
                case MarkerTypes.Squad:
                    relationToPlayer = StatusEffectsConfig.RelationToPlayer.Squad;
                    break;
                case MarkerTypes.Enemy:
                    relationToPlayer = StatusEffectsConfig.RelationToPlayer.Enemy;
                    break;
                default:
                    relationToPlayer = StatusEffectsConfig.RelationToPlayer.Enemy;
                    break;
            }

            _statusEffectView.SetEffect(effectKind, relationToPlayer);
        }
    }
}
