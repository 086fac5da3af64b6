/*
 * This test builds a mech with a turret facing +x, an AnimMotion and no equipment slots, and
 * attaches a RhinoRushAbility whose private fields are set by reflection. Each TryStartAbility
 * call is expected to succeed and flip the stance. The first call turns the body to the turret's
 * heading and locks the motion's direction; the second releases both.
 */
using System;
using System.Reflection;
using Game.Abilities;
using Game.Actor;
using Game.AnimActor;
using Game.Common;
using Game.Equipment;
using Game.Weapon;
using UnityEngine;
using Xunit;

namespace Tests.Abilities
{
	/// <summary>
	/// The rhino's rush is a stance each start flips: while it holds, the body turns to the
	/// turret's direction and its heading is locked.
	/// </summary>
	public class RhinoRushAbilityTests
	{
		/// <summary>
		/// A mech without equipment slots.
		/// </summary>
		private class NoSlots : MonoBehaviour, IEquipmentSlotCollection
		{
			public event Action<CollectionChangeInfo<IEquipment>, IEquipmentSlot> EquipmentChangedEvent
			{
				add { }
				remove { }
			}

			public int count
			{
				get { return 0; }
			}

			/// <summary>
			/// The collection has no slots, so every index throws.
			/// </summary>
			public IEquipmentSlot this[int index]
			{
				get { throw new IndexOutOfRangeException(); }
			}
		}

		/// <summary>
		/// The declaring type is passed in because GetField with NonPublic does not see private
		/// fields of a base class. _equipmentSlotIndex is declared on NetworkAbility.
		/// </summary>
		private static void Set(object target, Type type, string name, object value)
		{
			type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
		}

		[Fact]
		public void EachStartFlipsTheStanceThatTurnsAndLocksTheBody()
		{
			EngineLoop.Reset();
			var mech = new GameObject("mech");
			var actor = mech.AddComponent<Actor>();
			var motion = mech.AddComponent<AnimMotion>();
			mech.AddComponent<NoSlots>();
			var turret = new GameObject("turret");
			turret.transform.SetParent(mech.transform);
			turret.AddComponent<Turret>();
			// The turret faces +x, so after the first start the body's forward must be +x too.
			turret.transform.rotation = Quaternion.LookRotation(Vector3.right);
			var ability = new GameObject("rush").AddComponent<Game.Abilities.RhinoRushAbility>();
			ability.transform.SetParent(mech.transform);
			Set(ability, typeof(NetworkAbility), "_equipmentSlotIndex", new[] { 0 });
			// An empty _blockWeaponSlotIndexes array lists no weapon slots.
			Set(ability, typeof(Game.Abilities.RhinoRushAbility), "_blockWeaponSlotIndexes", new int[0]);
			ability.actor = actor;
			actor.Start();

			// The turn is expected within the call itself, with no frame run.
			Assert.True(ability.TryStartAbility());
			Assert.True(ability.active);
			Assert.True(motion.directionLocked);
			Assert.True(Vector3.Distance(Vector3.right, mech.transform.forward) < 0.001f);

			// The second start also returns true, but it ends the stance and unlocks the
			// direction.
			Assert.True(ability.TryStartAbility());
			Assert.False(ability.active);
			Assert.False(motion.directionLocked);
		}
	}
}
