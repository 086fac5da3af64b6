/*
 * Blocks the ability while the actor cannot move. It is driven by the IMotion CanMoveChanged event
 * instead of polling: Activate subscribes and Deactivate unsubscribes.
 */
using UnityEngine;
using Game.Actor;
using Game.Common;
using Game.Abilities.View;

namespace Game.Abilities.Blockers
{
    public class CanMoveBlocker : Blocker
    {
        private IMotion _motion;
        
        public override void Init(NetworkAbilityCustomizable ability)
        {
            base.Init(ability);

            _motion = Iface.FindIface<IMotion>(_ability.actor);
        }
        
        public override void Activate()
        {
            _motion.CanMoveChanged += OnCanMoveChanged;
            // Syncs to the current CanMove value right away rather than waiting for the next
            // event.
            OnCanMoveChanged(_motion.CanMove);
        }

        public override void Deactivate()
        {
            _motion.CanMoveChanged -= OnCanMoveChanged;
        }
        
        /// <summary>
        /// Unhooks from the motion source and clears the block so listeners do not keep a stale
        /// blocked state.
        /// </summary>
        private void OnDestroy()
        {
            if (_motion != null)
            {
                _motion.CanMoveChanged -= OnCanMoveChanged;
            }
            IsBlocked = false;
        }

        private void OnCanMoveChanged(bool canMove)
        {
            IsBlocked = !canMove;
        }
    }
}
