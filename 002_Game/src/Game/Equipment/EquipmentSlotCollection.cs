/*
 * Holds a fixed number of equipment slots. Setting the actor and adding or removing event handlers
 * are forwarded to each slot in turn. The derived class builds one EquipmentSlot for each
 * configured mount point.
 */
using UnityEngine;
using Game.Common;


namespace Game.Equipment
{
	public class EquipmentSlotCollectionBase : IEquipmentSlotCollection
	{
		private IEquipmentSlot[] _slots;

		public EquipmentSlotCollectionBase(int slotCount)
		{
			_slots = new IEquipmentSlot[slotCount];
		}


		// IActorDependent
		public Actor.IActor actor
		{ 
			set
			{ 
				// Each slot is cast to IActorDependent, and the actor is assigned to each one in
				// array order.
				for (int i = 0, count = _slots.Length; i < count; i++)
				{
					(_slots[i] as Actor.IActorDependent).actor = value;
				}
			}
		}

		// IEquipmentSlotCollection
		public int count
		{
			get { return _slots.Length; }
		}

		public IEquipmentSlot this[int index]
		{
			get { return _slots[index]; }
			protected set { _slots[index] = value; }
		}


		public event System.Action<CollectionChangeInfo<IEquipment>, IEquipmentSlot> EquipmentChangedEvent
		{
			add
			{
				// Handlers are attached only to the slots present at this moment, so the slots
				// must be filled before anyone subscribes.
				for (int i = 0, count = _slots.Length; i < count; i++)
				{
					_slots[i].EquipmentChangedEvent += value;
				}
			}

			remove
			{
				for (int i = 0, count = _slots.Length; i < count; i++)
				{
					_slots[i].EquipmentChangedEvent -= value;
				}
			}
		}
	}



	public class EquipmentSlotCollection : EquipmentSlotCollectionBase 
	{
		[System.Serializable]
		public class Config
		{
			public Transform[] mountPoints;
		}

		// constructor
		public EquipmentSlotCollection(Config config) : base(config.mountPoints.Length)
		{
			var mountPoints = config.mountPoints;

			for (int i = 0, count = mountPoints.Length; i < count; i++)
			{
				// The slot index equals the mount point's array index, and every slot gets
				// FireButton.SlotIndex.
				this[i] = new EquipmentSlot(i, mountPoints[i], FireButton.SlotIndex);
			}
		}
	}
}
