/*
 * MakeMech builds an actor with a damage controller and a SystemCollection holding a
 * DamageResistSystem that discards a fixed amount per hit. Tests call AffectHp and check the
 * returned DamageResult and hp. Gun builds a weapon whose private _weaponType is set by
 * reflection; the weapon serves as the causer in the type-mask test.
 */
using Game.Actor;
using System.Reflection;
using Game.Damage;
using Game.Weapon;
using UnityEngine;
using Xunit;

namespace Tests.Battle
{
	/// <summary>
	/// Damage applied to an actor goes through its DamageController: a DamageResistSystem on the
	/// actor takes its share first, and the controller reports the causer.
	/// </summary>
	public class DamageTests
	{
		private static Actor MakeMech(float maxHp, float resist, out DamageController damage)
		{
			var mech = new GameObject("mech");
			damage = mech.AddComponent<DamageController>();
			damage.maxHP = maxHp;
			var actor = mech.AddComponent<Actor>();
			var systems = new SystemCollection();
			// The collection gets its actor before the system is added, and both come before
			// actor.Start.
			systems.actor = actor;
			systems.Add(new DamageResistSystem(new DamageResistSystemConfig { discardDamageAmount = resist }));
			actor.Start();
			return actor;
		}

		[Fact]
		public void DamageLowersHealthByWhatTheResistSystemLeavesAndReportsTheCauser()
		{
			EngineLoop.Reset();
			DamageController damage;
			MakeMech(100f, 5f, out damage);
			var causer = new object();
			object reported = null;
			damage.Damaged += (controller, info) => reported = info.causer;

			// A 30 hit less the 5 discarded leaves 25, so hp goes from 100 to 75.
			var result = damage.AffectHp(new DamageInfo(30f, causer, 0));

			Assert.Equal(DamageResult.Damaged, result);
			Assert.Equal(75f, damage.hp);
			Assert.Same(causer, reported);
		}

		[Fact]
		public void HitSmallerThanTheResistIsIgnored()
		{
			EngineLoop.Reset();
			DamageController damage;
			MakeMech(100f, 5f, out damage);

			// A 3 hit is below the 5 discarded, so nothing lands and hp stays 100.
			var result = damage.AffectHp(new DamageInfo(3f, null, 0));

			Assert.Equal(DamageResult.Ignored, result);
			Assert.Equal(100f, damage.hp);
		}

		[Fact]
		public void LethalDamageDestructsTheActor()
		{
			EngineLoop.Reset();
			DamageController damage;
			var actor = MakeMech(20f, 0f, out damage);

			// 25 against 20 hp destroys the actor. A further 5 on the destroyed controller comes
			// back Ignored.
			var result = damage.AffectHp(new DamageInfo(25f, null, 0));

			Assert.Equal(DamageResult.Destructed, result);
			Assert.True(damage.isDestructed);
			Assert.Equal(ActorState.Destructed, actor.actorState);
			Assert.Equal(DamageResult.Ignored, damage.AffectHp(new DamageInfo(5f, null, 0)));
		}

		[Fact]
		public void WeaponTypeResistTakesItsShareOnlyOfTheWeaponTypesInItsMask()
		{
			EngineLoop.Reset();
			var mech = new GameObject("mech");
			var damage = mech.AddComponent<DamageController>();
			damage.maxHP = 100f;
			var actor = mech.AddComponent<Actor>();
			var systems = new SystemCollection();
			systems.actor = actor;
			var config = new WeaponTypeDamageResistSystemConfig { discardDamageAmount = 10f };
			// The mask combines the Rocket and Howitzer flags as one int.
			config.weaponTypeMask = (int)(WeaponType.Rocket | WeaponType.Howitzer);
			systems.Add((ISystem)config.Make());
			actor.Start();

			// A Rocket is in the mask, so 30 - 10 = 20 lands and hp goes 100 to 80. A Gun is
			// outside it, so the full 30 takes hp to 50. A plain object is no weapon, so 30 more
			// takes hp to 20.
			damage.AffectHp(new DamageInfo(30f, Gun(WeaponType.Rocket), 0));
			Assert.Equal(80f, damage.hp);
			damage.AffectHp(new DamageInfo(30f, Gun(WeaponType.Gun), 0));
			Assert.Equal(50f, damage.hp);
			damage.AffectHp(new DamageInfo(30f, new object(), 0));
			Assert.Equal(20f, damage.hp);
		}

		private static IWeapon Gun(WeaponType type)
		{
			var gun = new GameObject("gun").AddComponent<UpdatableShootingWeapon>();
			// The private _weaponType is looked up on Weapon and set on the new gun. This gives it
			// the type that the resist mask tests.
			typeof(Weapon).GetField("_weaponType", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(gun, type);
			return gun;
		}
	}
}
