/*
 * Serves as the base for ability components that deal damage taken from a weapon equipped on the
 * actor. Init finds the actor's equipment slot collection and listens for changes. Whenever the
 * slot at _damageSlotIndex changes, the first shooting-weapon component of its equipment supplies
 * damage, max range, layer mask and causer. Subclasses call a Boom overload, which fills one
 * reused HitDamageInfo with the actor's position, the ability's version as shot time and the
 * cached damage, then hands it to a damage controller. OnDestroy unsubscribes and clears the
 * causer.
 */
using UnityEngine;
using Game.Common;
using Game.Damage;
using Game.Equipment;
using Game.Weapon;

namespace Game.Abilities.Components.Damage
{
	public abstract class DamageComponent : AbilityComponent
	{
		/// <summary>
		/// If this index is not below the slot count, nothing is applied at init, and values stay
		/// unset until an event reports this slot.
		/// </summary>
		[SerializeField] private int _damageSlotIndex;
		
		/// <summary>
		/// A single instance is reused by every hit, so each Boom overwrites its fields.
		/// </summary>
		private readonly HitDamageInfo _damageInfo = new HitDamageInfo();
		private float _damage;
		private IEquipmentSlotCollection _actorSlotCollection;
		protected float _maxRange;
		protected int _layerMask;

		public override void Init(NetworkAbilityCustomizable ability)
		{
			base.Init(ability);

			AttachToEquipment();
		}

		protected void Boom(IHitable target, int damageProcessId)
		{
			var damageController = target.damageController;
			
			if (damageController == null)
				return;
			
			// The hit point is the actor's own position, not the target's.
			_damageInfo.point = _ability.actor.position;
			_damageInfo.serverShotTime = _ability.GetVersion();
			_damageInfo.damage = _damage;
			_damageInfo.hitable = target;

			// Setting the process id right before AffectHp tags every hit from one burst with
			// the same id.
			damageController.damageProcessId = damageProcessId;
			damageController.AffectHp(_damageInfo);
		}
		
		protected void Boom(IDamageController target, int damageProcessId)
		{
			_damageInfo.point = _ability.actor.position;
			_damageInfo.serverShotTime = _ability.GetVersion();
			_damageInfo.damage = _damage;
			_damageInfo.hitable = null;

			target.damageProcessId = damageProcessId;
			target.AffectHp(_damageInfo);
		}
		
		private void OnDestroy()
		{
			DetachFromEquipment();
		}

		private void AttachToEquipment()
		{
			_actorSlotCollection =  Iface.FindIface<IEquipmentSlotCollection>(_ability.actor);
			_actorSlotCollection.EquipmentChangedEvent += OnEquipmentChangedEvent;
			
			// Applies the slot's current equipment right away instead of waiting for a change
			// event.
			if (_damageSlotIndex < _actorSlotCollection.count)
				OnEquipmentChangedEvent(null, _actorSlotCollection[_damageSlotIndex]);
		}

		private void DetachFromEquipment()
		{
			if (_actorSlotCollection != null)
			{
				_actorSlotCollection.EquipmentChangedEvent -= OnEquipmentChangedEvent;
				_actorSlotCollection = null;
			}

			_damageInfo.causer = null;
		}

		private void OnEquipmentChangedEvent(CollectionChangeInfo<IEquipment> eq, IEquipmentSlot slot)
		{
			if (slot.slotIndex != _damageSlotIndex)
				return;

			var equipment = slot.equipment;
			// Cleared first, so an emptied slot or one without a shooting weapon leaves no causer,
			// while damage, range and mask keep their previous values.
			_damageInfo.causer = null;
			
			if (equipment == null)
				return;
			
			var components = equipment.components;

			for (int i = 0; i < components.count; i++)
			{
				var component = components[i] as IShootingWeapon;
				if (component != null)
				{
					_damageInfo.causer = component;
					_damage = component.Damage;
					_maxRange = component.maxRange;
					_layerMask = (int) component.damageLayerMask;
					break;
				}
			}
		}
	}
}
