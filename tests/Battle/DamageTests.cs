using Game.Actor;
using Game.Damage;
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

			var result = damage.AffectHp(new DamageInfo(25f, null, 0));

			Assert.Equal(DamageResult.Destructed, result);
			Assert.True(damage.isDestructed);
			Assert.Equal(ActorState.Destructed, actor.actorState);
			Assert.Equal(DamageResult.Ignored, damage.AffectHp(new DamageInfo(5f, null, 0)));
		}
	}
}
