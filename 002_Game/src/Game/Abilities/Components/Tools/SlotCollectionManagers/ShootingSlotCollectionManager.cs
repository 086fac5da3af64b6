using Game.Actor;
using Game.Common;
using Game.Equipment;
using Game.Weapon;
using UnityEngine;

namespace Game.Abilities.Components.Tools.SlotCollectionManagers
{
	/// <summary>
	/// Reaches the shooting weapons mounted in the slots of its actor (found under its root) by
	/// slot index, for ability parts that fire them or check their aim.
	/// </summary>
	public class ShootingSlotCollectionManager : MonoBehaviour
	{
		[SerializeField]
		[Tooltip("Widest angle between a weapon's forward and its target that counts as following it")]
		private float _followAngle = 5f;

		private IEquipmentSlotCollection _slots;
		private ITargetController _targetController;

		/// <summary>
		/// Every shooting weapon of the slot gets the count; an empty or missing slot is skipped.
		/// </summary>
		public void SetScheduledShots(int slotIndex, int count)
		{
			var equipment = GetEquipment(slotIndex);
			if (equipment == null)
			{
				return;
			}

			var components = equipment.components;
			for (int i = 0; i < components.count; i++)
			{
				var weapon = components[i] as IShootingWeapon;
				if (weapon != null)
				{
					weapon.scheduledShotCount = count;
				}
			}
		}

		/// <summary>
		/// True when the point lies within the range of the slot's first shooting weapon, measured
		/// from the weapon's root.
		/// </summary>
		public bool IsInRange(int slotIndex, Vector3 point)
		{
			var equipment = GetEquipment(slotIndex);
			var weapon = FindWeapon(equipment);
			if (weapon == null)
			{
				return false;
			}

			return (point - equipment.root.position).sqrMagnitude <= weapon.maxRange * weapon.maxRange;
		}

		/// <summary>
		/// True when the actor has a target and the slot's equipment points at its aim point within
		/// the follow angle.
		/// </summary>
		public bool IsTurretFollowingTarget(int slotIndex)
		{
			var equipment = GetEquipment(slotIndex);
			var targetController = GetTargetController();
			if (equipment == null || targetController == null || targetController.Target == null)
			{
				return false;
			}

			var root = equipment.root;
			var toTarget = targetController.Target.AimPoint - root.position;
			return Vector3.Angle(root.forward, toTarget) <= _followAngle;
		}

		private IEquipment GetEquipment(int slotIndex)
		{
			if (_slots == null)
			{
				_slots = Iface.FindIface<IEquipmentSlotCollection>(FindActor());
			}

			if (_slots == null || slotIndex < 0 || slotIndex >= _slots.count)
			{
				return null;
			}

			return _slots[slotIndex].equipment;
		}

		private ITargetController GetTargetController()
		{
			return _targetController ?? (_targetController = Iface.FindIface<ITargetController>(FindActor()));
		}

		private IActor FindActor()
		{
			return Iface.FindIface<IActor>(transform.root.gameObject);
		}

		private static IShootingWeapon FindWeapon(IEquipment equipment)
		{
			if (equipment == null)
			{
				return null;
			}

			var components = equipment.components;
			for (int i = 0; i < components.count; i++)
			{
				var weapon = components[i] as IShootingWeapon;
				if (weapon != null)
				{
					return weapon;
				}
			}

			return null;
		}
	}
}
