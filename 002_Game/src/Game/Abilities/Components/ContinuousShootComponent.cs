/*
 * Drives continuous fire on selected shooting slots. A condition integrator, given this
 * component's callback at Init, reports a boolean state, and each report schedules either
 * Int32.MaxValue shots or zero on every listed slot index. Only the locally controlled actor
 * starts and stops the integrator.
 */
using System;
using Game.Abilities.Components.Tools.SlotCollectionManagers;
using Game.Abilities.Conditions;
using Scripts.Utils;
using UnityEngine;

namespace Game.Abilities.Components
{
    public class ContinuousShootComponent : AbilityComponent
    {
        [SerializeField]
        private ShootingSlotCollectionManager _shootingSlotCollectionManager;
        [SerializeField]
        private int[] _slotIndices;
        [SerializeField]
        private ConditionIntegrator _componentConditionIntegrator;
        
        public override void Init(NetworkAbilityCustomizable ability)
        {
            base.Init(ability);
            
            _componentConditionIntegrator.Init(ability, OnConditionChanged);
        }
        
        public override void Activate()
        {
            if (!_ability.ActorNetwork.IsLocalControlled()) return;
            
            _componentConditionIntegrator.Activate();
        }

        public override void Deactivate()
        {
            if (!_ability.ActorNetwork.IsLocalControlled()) return;
            
            _componentConditionIntegrator.Deactivate();
            // Zeroes every slot directly, so shooting stops whatever state the integrator last
            // reported.
            OnConditionChanged(false);
        }

        private void OnConditionChanged(bool state)
        {
            // True gives Int32.MaxValue, a count that does not run out in practice; false gives 0,
            // cancelling pending shots.
            var shootCount = state ? Int32.MaxValue : 0;

            for (int i = 0, cnt = _slotIndices.Length; i < cnt; i++)
            {
                _shootingSlotCollectionManager.SetScheduledShots(_slotIndices[i], shootCount);
            }
        }
        
        private void OnDestroy()
        {
            // Disposed only on destruction, so the integrator from Init is reused across repeated
            // activations.
            _componentConditionIntegrator.Dispose();
        }
    }
}
