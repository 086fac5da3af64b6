/*
 * This test builds a mech with 100 HP, one equipment slot holding a weapon that does 30 damage per
 * particle, and a two-stage ability. The second stage carries a SelfDamageComponent. Slots exposes
 * the slot collection as a component so the ability can find it on the mech. A tap starts the
 * timed stage; HP must still be 100 at that point and must drop to 70 once the stage ends and the
 * wait state returns.
 */
using System;
using System.Reflection;
using BattleMechs.Client.Message.balance;
using Game.Abilities;
using Game.Abilities.Components;
using Game.Abilities.Components.Damage;
using Game.Abilities.Conditions;
using Game.Abilities.States;
using Game.Actor;
using Game.Common;
using Game.Damage;
using Game.Equipment;
using Game.Weapon;
using UnityEngine;
using Xunit;

namespace Tests.Abilities
{
	/// <summary>
	/// A self-damage stage hurts its own mech by the damage of the weapon in its slot when the
	/// stage ends.
	/// </summary>
	public class SelfDamageAbilityTests
	{
		/// <summary>
		/// The mech's equipment slots as a component, so the ability finds them on the actor.
		/// </summary>
		private class Slots : MonoBehaviour, IEquipmentSlotCollection
		{
			/// <summary>
			/// Every member forwards to this collection, so it must be assigned before the members
			/// are used.
			/// </summary>
			public EquipmentSlotCollection collection;

			public event Action<CollectionChangeInfo<IEquipment>, IEquipmentSlot> EquipmentChangedEvent
			{
				add { collection.EquipmentChangedEvent += value; }
				remove { collection.EquipmentChangedEvent -= value; }
			}

			public int count
			{
				get { return collection.count; }
			}

			public IEquipmentSlot this[int index]
			{
				get { return collection[index]; }
			}
		}

		/// <summary>
		/// Walks the base types too, since GetField with NonPublic misses private fields declared
		/// on a base class.
		/// </summary>
		private static void Set(object target, string name, object value)
		{
			for (var type = target.GetType(); type != null; type = type.BaseType)
			{
				var field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
				if (field != null)
				{
					field.SetValue(target, value);
					return;
				}
			}

			throw new MissingFieldException(name);
		}

		[Fact]
		public void EndOfTheStageHurtsTheMechByItsWeaponsDamage()
		{
			EngineLoop.Reset();
			var mech = new GameObject("mech");
			var actor = mech.AddComponent<Actor>();
			var hp = mech.AddComponent<DamageController>();
			hp.maxHP = 100f;
			var slots = mech.AddComponent<Slots>();
			// One mount point gives one slot, index 0, which holds the gun.
			slots.collection = new EquipmentSlotCollection(new EquipmentSlotCollection.Config { mountPoints = new[] { mech.transform } });
			slots.collection.actor = actor;
			var gun = new GameObject("gun");
			var equipment = gun.AddComponent<MechEquipment>();
			var weapon = gun.AddComponent<UpdatableShootingWeapon>();
			// DamagePerParticle 30 is the amount the self damage is expected to take: 100 − 30 =
			// 70.
			weapon.ApplyBalance(new EquipBalance { DamagePerParticle = 30, MaxRange = 10 });
			// The equipment and the weapon sit on the same gun object, so mounting the equipment
			// also puts the weapon in the slot.
			slots.collection[0].Mount(equipment);

			var abilityObject = new GameObject("ability");
			abilityObject.transform.SetParent(mech.transform);
			var wait = abilityObject.AddComponent<AbilityStateWaitForClick>();
			var run = abilityObject.AddComponent<AbilityStateWithDuration>();
			// Only the run state carries the self-damage component.
			var selfDamage = abilityObject.AddComponent<SelfDamageComponent>();
			Set(wait, "_components", new AbilityComponent[0]);
			Set(run, "_components", new AbilityComponent[] { selfDamage });
			Set(run, "_duration", 0.5f);
			// Empty condition integrators are expected to let the tap through.
			Set(wait, "_clickConditionIntegrator", new ConditionIntegrator());
			Set(wait, "_clickRecommendedIntegrator", new ConditionIntegrator());
			var ability = abilityObject.AddComponent<NetworkAbilityCustomizable>();
			Set(ability, "_states", new AbilityState[] { wait, run });
			ability.actor = actor;
			actor.Start();

			ability.OnClick();
			// Entering the stage does no damage yet; the hit is expected only when the stage ends.
			Assert.Equal(100f, hp.hp);
			Assert.True(EngineLoop.RunUntil(() => ability.CurrentState == wait, 60));
			Assert.Equal(70f, hp.hp);
		}
	}
}
