/*
 * Read-only collection of equipment slots that raises an event with the change info and the
 * affected slot when equipment changes.
 */
using System;
using Game.Common;
using UnityEngine;

namespace Game.Equipment
{
    public interface IEquipmentSlotCollection : IReadOnlyCollection<IEquipmentSlot>
    {
        event Action<CollectionChangeInfo<IEquipment>, IEquipmentSlot> EquipmentChangedEvent;
    }
}
