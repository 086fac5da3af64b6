using Game.AnimActor;
using Game.Common;
using Game.Equipment;
using UnityEngine;

namespace Game.Abilities
{
	/// <summary>
	/// An ability that is switched on and off, with the animated equipment of its slots
	/// (_equipmentSlotIndex) following it: each start flips it, and UpdateState shows the new state.
	/// </summary>
	public abstract class NetworkAbility : Ability
	{
		[SerializeField]
		protected int[] _equipmentSlotIndex = new int[0];

		/// <summary>
		/// Runs parallel to _equipmentSlotIndex; an empty slot or one without animated equipment
		/// leaves null.
		/// </summary>
		protected AnimatedEquipment[] _equipment = new AnimatedEquipment[0];

		private IEquipmentSlotCollection _slots;

		public bool active { get; private set; }

		public override void OnActorStart()
		{
			base.OnActorStart();
			_equipment = new AnimatedEquipment[_equipmentSlotIndex.Length];
			_slots = Iface.FindIface<IEquipmentSlotCollection>(actor);
			if (_slots == null)
			{
				return;
			}

			_slots.EquipmentChangedEvent += OnEquipmentChangedEvent;
			for (int i = 0; i < _equipmentSlotIndex.Length; i++)
			{
				if (_equipmentSlotIndex[i] < _slots.count)
				{
					OnEquipmentChangedEvent(null, _slots[_equipmentSlotIndex[i]]);
				}
			}
		}

		protected override void StartAbility()
		{
			active = !active;
			UpdateState();
		}

		protected virtual void OnEquipmentChangedEvent(CollectionChangeInfo<IEquipment> eq, IEquipmentSlot slot)
		{
			for (int i = 0; i < _equipmentSlotIndex.Length; i++)
			{
				if (_equipmentSlotIndex[i] == slot.slotIndex)
				{
					_equipment[i] = slot.equipment != null ? slot.equipment.FindIface<AnimatedEquipment>() : null;
					if (_equipment[i] != null)
					{
						_equipment[i].SetActive(active);
					}
				}
			}
		}

		/// <summary>
		/// Shows or hides the equipment by the current state.
		/// </summary>
		protected virtual void UpdateState()
		{
			for (int i = 0; i < _equipment.Length; i++)
			{
				if (_equipment[i] != null)
				{
					_equipment[i].SetActive(active);
				}
			}
		}

		protected override void RemoveComponent()
		{
			if (_slots != null)
			{
				_slots.EquipmentChangedEvent -= OnEquipmentChangedEvent;
				_slots = null;
			}

			base.RemoveComponent();
		}
	}
}
