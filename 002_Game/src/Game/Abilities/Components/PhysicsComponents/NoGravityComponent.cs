/*
 * While the ability is active, turns off gravity on the rigidbody taken from the actor's
 * MechDynamics at Init.
 */
using Game.Common;
using UnityEngine;

namespace Game.Abilities.Components.PhysicsComponents
{
    public class NoGravityComponent : AbilityComponent
    {
        private Rigidbody _rigidbody;

        public override void Init(NetworkAbilityCustomizable ability)
        {
            base.Init(ability);
            
            _rigidbody = Iface.FindIface<MechDynamics>(ability.actor).rigidbody;
        }

        public override void Activate()
        {
            _rigidbody.useGravity = false;
        }

        public override void Deactivate()
        {
            // Sets gravity back on unconditionally rather than restoring the earlier value.
            _rigidbody.useGravity = true;
        }
    }
}
