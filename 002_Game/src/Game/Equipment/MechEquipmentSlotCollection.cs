using System;
using UnityEngine;

namespace Game.Equipment
{
	/// <summary>
	/// A mech's slots: its equipment slots first, then its module slots; each kind numbers its slots
	/// from 0.
	/// </summary>
	public class MechEquipmentSlotCollection : EquipmentSlotCollectionBase
	{
		[Serializable]
		public class Config
		{
			public Transform[] equipmentMountPoints;
			public Transform[] moduleMountPoints;
		}

		private readonly int _equipmentSlotCount;

		/// <summary>
		/// The ports of the mech's object; without them, the config serialized on the mech.
		/// </summary>
		public MechEquipmentSlotCollection(Config ports, Config serializedConfig) : this(ports ?? serializedConfig)
		{
		}

		private MechEquipmentSlotCollection(Config config) : base(config.equipmentMountPoints.Length + config.moduleMountPoints.Length)
		{
			_equipmentSlotCount = config.equipmentMountPoints.Length;
			for (var i = 0; i < count; i++)
			{
				var mountPoint = i < _equipmentSlotCount ? config.equipmentMountPoints[i] : config.moduleMountPoints[i - _equipmentSlotCount];
				this[i] = new EquipmentSlot(i, mountPoint, FireButton.SlotIndex);
			}
		}

		/// <summary>
		/// The index in this collection of a slot number of the kind; -1 when the mech has no such slot.
		/// </summary>
		public int GetSlotIndexForEquiptable(int slotNumber, Core.SlotType slotType)
		{
			var kindCount = slotType == Core.SlotType.Equipment ? _equipmentSlotCount : count - _equipmentSlotCount;
			if (slotNumber < 0 || slotNumber >= kindCount)
			{
				return -1;
			}
			return slotType == Core.SlotType.Equipment ? slotNumber : _equipmentSlotCount + slotNumber;
		}
	}
}
