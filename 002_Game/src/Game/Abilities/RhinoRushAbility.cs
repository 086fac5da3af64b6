/*
 * A network ability that, while active with its first equipment present, locks shooting on the
 * weapons in configured slots and keeps the mech's motion turned toward the turret direction.
 * OnActorStart finds the motion and turret and captures the weapons in those slots. Equipment
 * change events keep that weapon list and the lock in step. UpdateState and LateUpdate both steer
 * the motion, and isBlocked records whether locks are applied, so SetLockOnWeapons acts only on a
 * change.
 */
namespace Game.Abilities {
	using System;
	using Actor;
	using AnimActor;
	using Common;
	using Equipment;
	using UnityEngine;
	using Weapon;

	public class RhinoRushAbility : NetworkAbility {
		[Header("Rhino Specific")]
		[SerializeField]
		private int[] _blockWeaponSlotIndexes;

		private IEquipment[] _blockWeapons;
		private bool isBlocked;
		private AnimMotion _motion;
		private Turret _turret;

		public override void OnActorStart() {
			base.OnActorStart();
			_motion = Iface.FindIface<IMotion>(actor) as AnimMotion;
			_turret = Iface.FindIface<IAimingController>(actor) as Turret;
			AttachBlockWeapons();
		}

		/// <summary>
		/// Index 0 of the ability's equipment, or null when the equipment array is empty.
		/// </summary>
		private AnimatedEquipment shield => _equipment.Length > 0 ? _equipment[0] : null;

		private void AttachBlockWeapons() {
			var equipmentController = Iface.FindIface<IEquipmentSlotCollection>(actor);
			_blockWeapons = new IEquipment[_blockWeaponSlotIndexes.Length];
			for (int i = 0; i < _blockWeaponSlotIndexes.Length; i++) {
				// A slot index beyond the slot count, or an empty slot, leaves that entry null;
				// later equipment events can fill it.
				if (_blockWeaponSlotIndexes[i] < equipmentController.count &&
					equipmentController[_blockWeaponSlotIndexes[i]].equipment != null) {
					_blockWeapons[i] = equipmentController[_blockWeaponSlotIndexes[i]].equipment;
				}
			}
		}

		protected override void OnEquipmentChangedEvent(CollectionChangeInfo<IEquipment> eq, IEquipmentSlot slot) {
			base.OnEquipmentChangedEvent(eq, slot);
			// A change in the ability's own first slot matters only when that slot is left empty.
			// In that case any active lock is released.
			if (slot.slotIndex == _equipmentSlotIndex[0]) {
				if (shield == null && isBlocked) {
					SetLockOnWeapons(false);
				}

				return;
			}

			// When a weapon is removed, its matching entry is cleared. If locks are on, the weapon
			// is unlocked first so it is not left locked.
			if (eq?.removedItem != null) {
				for (int i = 0; i < _blockWeapons.Length; i++) {
					if (_blockWeapons[i] != null && _blockWeapons[i].slotIndex == eq.removedItem.slotIndex) {
						if (isBlocked) {
							SetLockOnWeaponComponents(_blockWeapons[i], false);
						}

						_blockWeapons[i] = null;
					}
				}
			}

			// New equipment in a configured slot replaces that entry and takes on the current lock
			// state.
			for (int i = 0; i < _blockWeaponSlotIndexes.Length; i++) {
				if (_blockWeaponSlotIndexes[i] == slot.slotIndex) {
					_blockWeapons[i] = slot.equipment;
					if (isBlocked) {
						SetLockOnWeaponComponents(_blockWeapons[i], true);
					}
				}
			}
		}

		private void SetLockOnWeapons(bool shouldLock) {
			// Returning when nothing changes keeps the per-frame calls from UpdateState from
			// relocking or unlocking every frame.
			if (isBlocked == shouldLock) {
				return;
			}

			for (int i = 0; i < _blockWeapons.Length; i++) {
				SetLockOnWeaponComponents(_blockWeapons[i], shouldLock);
			}

			isBlocked = shouldLock;
		}

		/// <summary>
		/// Locks or unlocks every shooting component of one equipment item; a null item is ignored.
		/// </summary>
		private void SetLockOnWeaponComponents(IEquipment eq, bool shouldLock) {
			if (eq == null) {
				return;
			}

			var components = eq.components;
			for (int i = 0; i < components.count; i++) {
				if (components[i] is IShootingWeapon weapon) {
					if (shouldLock) {
						weapon.LockShooting();
					}
					else {
						weapon.UnlockShooting();
					}
				}
			}
		}

		protected override void UpdateState() {
			base.UpdateState();
			// The motion's direction lock follows active, so it is released as soon as the ability
			// stops.
			SetLockOnWeapons(active && _equipment[0] != null);
			if (_motion != null) {
				if (active) {
					_motion.RotateTo(_turret.currentDirection);
				}

				_motion.directionLocked = active;
			}
		}

		protected override void LateUpdate() {
			base.LateUpdate();
			// Rotation is reapplied each late frame while active, so the body keeps tracking the
			// turret as it turns.
			if (_motion != null && active) {
				_motion.RotateTo(_turret.currentDirection);
			}
		}

		public override string GetAbilityName() {
			if (!string.IsNullOrEmpty(_name)) {
				return _name;
			}

			return "Rhino ability";
		}

		public override string GetAbilityIcon() {
			if (!String.IsNullOrEmpty(_icon)) {
				return _icon;
			}

			return "ch_rhino";
		}
	}
}
