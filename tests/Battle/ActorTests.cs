using Game.Actor;
using Game.Damage;
using UnityEngine;
using Xunit;

namespace Tests.Battle
{
	/// <summary>
	/// A mech's systems (ArmorSystem) join its actor through the SystemCollection and find the
	/// actor's damage controller with Iface when the actor starts.
	/// </summary>
	public class ActorTests
	{
		[Fact]
		public void ArmorSystemFindsTheActorsDamageControllerAndRaisesItsMaxHp()
		{
			EngineLoop.Reset();
			var mech = new GameObject("mech");
			var damage = mech.AddComponent<DamageController>();
			damage.maxHP = 100f;
			var actor = mech.AddComponent<Actor>();
			var systems = new SystemCollection();
			systems.actor = actor;
			systems.Add(new ArmorSystem(new ArmorSystemConfig { additionalHp = 50f }));

			actor.Start();

			Assert.Equal(150f, damage.maxHP);
			Assert.Equal(150f, damage.hp);
			Assert.Equal(ActorState.Active, actor.actorState);
		}

		[Fact]
		public void SystemRemovedFromTheCollectionLeavesTheActor()
		{
			EngineLoop.Reset();
			var actor = new GameObject("mech").AddComponent<Actor>();
			var systems = new SystemCollection();
			systems.actor = actor;
			systems.Add(new DamageResistSystem(new DamageResistSystemConfig { discardDamageAmount = 1f }));

			systems.Remove(0);

			Assert.Empty(actor.components);
		}
	}
}
