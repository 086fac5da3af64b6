/*
 * Blocks the ability while the actor's IJumping reports that it cannot jump. CanJump is polled in
 * Update only between Activate and Deactivate, which toggle the component's enabled flag; Awake
 * disables it so nothing runs before activation.
 */
using UnityEngine;
using Game.Common;
using Game.Abilities.View;


namespace Game.Abilities.Blockers
{
    public class CanJumpBlocker : Blocker
    {
        private IJumping _jumping;
    
        public override void Init(NetworkAbilityCustomizable ability)
        {
            base.Init(ability);

            _jumping = Iface.FindIface<IJumping>(_ability.actor);
        }
        
        public override void Activate()
        {
            enabled = true;
        }

        public override void Deactivate()
        {
            enabled = false;
        }
    
        private void Awake()
        {
            enabled = false;
        }

        private void Update()
        {       
            // With no IJumping found on the actor, the blocker stays unblocked.
            IsBlocked = _jumping != null && !_jumping.CanJump;
        }

        private void OnDestroy()
        {
            IsBlocked = false;
        }
    }
}
