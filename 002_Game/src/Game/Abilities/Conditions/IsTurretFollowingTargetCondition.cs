/*
 * Condition whose State mirrors whether one slot's turret is following its target, polled on each
 * fixed update while registered in the shared update queue.
 */
using Game.Abilities.Components.Tools.SlotCollectionManagers;
using Game.Common;
using UnityEngine;

namespace Game.Abilities.Conditions
{
    public class IsTurretFollowingTargetCondition : Condition, IFixedUpdatable
    {
        [SerializeField]
        private int _slotIndex;
        [SerializeField]
        private ShootingSlotCollectionManager _shootingSlotCollectionManager;
        
        public IFixedUpdatable next { get; set; }
        public IFixedUpdatable prev { get; set; }

        public override void Activate()
        {
            UpdateQueue.AddToFixedUpdateQueue(this);
            // State is set right away, so it is current before the first fixed update runs.
            State = _shootingSlotCollectionManager.IsTurretFollowingTarget(_slotIndex);
        }

        public override void Deactivate()
        {
            UpdateQueue.RemoveFromFixedUpdateQueue(this);
        }
        
        public void DoFixedUpdate()
        {
            State = _shootingSlotCollectionManager.IsTurretFollowingTarget(_slotIndex);
        }

        private void OnDestroy()
        {
            // Removing again on destroy stops the queue from holding a destroyed object.
            UpdateQueue.RemoveFromFixedUpdateQueue(this);
        }
    }
}
