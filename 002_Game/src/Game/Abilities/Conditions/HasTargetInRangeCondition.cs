/*
 * Condition that, while active, re-checks on every fixed update whether the actor's current target
 * lies within range of one shooting slot. It joins the shared fixed-update queue on activate and
 * leaves it on deactivate or destruction; next and prev link it into that queue. The target
 * controller is looked up once at Init.
 */
using Game.Abilities.Components.Tools.SlotCollectionManagers;
using Game.Common;
using Game.Weapon;
using UnityEngine;

namespace Game.Abilities.Conditions
{
    public class HasTargetInRangeCondition : Condition, IFixedUpdatable
    {
        [SerializeField]
        private int _slotIndex;
        [SerializeField]
        private ShootingSlotCollectionManager _shootingSlotCollectionManager;

        private ITargetController _targetController;

        public IFixedUpdatable next { get; set; }
        public IFixedUpdatable prev { get; set; }

        public override void Init(NetworkAbilityCustomizable ability)
        {
            base.Init(ability);
            
            _targetController = Iface.FindIface<ITargetController>(ability.actor);
        }

        public override void Activate()
        {
            UpdateQueue.AddToFixedUpdateQueue(this);
        }

        public override void Deactivate()
        {
            UpdateQueue.RemoveFromFixedUpdateQueue(this);
        }

        public void DoFixedUpdate()
        {
            var target = _targetController.Target;
            if (target == null)
            {
                // No target counts as out of range.
                State = false;
                return;
            }
            
            // Range is tested against the target's aim point.
            State = _shootingSlotCollectionManager.IsInRange(_slotIndex, target.AimPoint);
        }
        
        private void OnDestroy()
        {
            // Removes itself again in case it is destroyed while still active, so the queue keeps
            // no destroyed object.
            UpdateQueue.RemoveFromFixedUpdateQueue(this);
        }
    }
}
