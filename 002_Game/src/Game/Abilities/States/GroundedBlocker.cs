/*
 * Blocks the ability based on the actor's MechDynamics grounded state, checked every frame while
 * activated.
 */
using UnityEngine;
using Game.Abilities.Blockers;
using Game.Abilities.View;
using Game.Common;


namespace Game.Abilities.States
{
    public class GroundedBlocker : Blocker
    { 
        [SerializeField]
        private bool _blockWhileGrounded;
        
        private MechDynamics _mechDynamics;
        
        
        public override void Init(NetworkAbilityCustomizable ability)
        {
            base.Init(ability);

            _mechDynamics = Iface.FindIface<MechDynamics>(ability.actor);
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
            // The negation applies before the XOR. With _blockWhileGrounded false, the ability is
            // blocked while airborne. With it true, grounded gives false XOR true, so the ability
            // is blocked on the ground and free in the air.
            IsBlocked = !_mechDynamics.isGrounded ^ _blockWhileGrounded;
        }
    }
}
