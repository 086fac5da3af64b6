/*
 * These tests check that a shield particle view plays, scales and stops with the health of a
 * tagged shield system on the same mech. ShieldOwner hands the system to the view: GetShieldSystem
 * answers lookups by tag, and Add raises ShieldSystemAdded. The private curves, gradient and
 * particle system of the view and the system are written by reflection before actor.Start. Damage
 * is then dealt to the single shield in two steps.
 */
using System;
using System.Reflection;
using Game.Actor;
using Game.Damage;
using Game.Weapon;
using Game.Weapon.Effects;
using UnityEngine;
using Xunit;

namespace Tests.Abilities
{
	/// <summary>
	/// A shield's particles follow the health of the mech's tagged shields: they play while a
	/// shield is up and stop when the last one falls.
	/// </summary>
	public class EnergyShieldTests
	{
		/// <summary>
		/// A mech part holding one shield system.
		/// </summary>
		private class ShieldOwner : MonoBehaviour, IEnergyShieldOwner
		{
			public EnergyShieldSystem system;

			public event Action<EnergyShieldSystem> ShieldSystemAdded;

			/// <summary>
			/// Returns the system only when its tag matches the one asked for, and null otherwise,
			/// including before any system is added.
			/// </summary>
			public EnergyShieldSystem GetShieldSystem(string shieldTag)
			{
				return system != null && system.ShieldTag == shieldTag ? system : null;
			}

			/// <summary>
			/// ShieldSystemAdded is raised without a null check, so Add needs a subscriber. Here
			/// the particle view has subscribed by the time actor.Start has run.
			/// </summary>
			public void Add(EnergyShieldSystem added)
			{
				system = added;
				ShieldSystemAdded(added);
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
		public void ParticlesFollowTheShieldUntilItFalls()
		{
			EngineLoop.Reset();
			var mech = new GameObject("mech");
			var actor = mech.AddComponent<Actor>();
			var owner = mech.AddComponent<ShieldOwner>();
			var effect = new GameObject("effect");
			effect.transform.SetParent(mech.transform);
			var particles = effect.AddComponent<ParticleSystem>();
			var view = effect.AddComponent<EnergyShieldParticleSystem>();
			// One curve from (0, 0) to (1, 2) serves all six multipliers. At full health the size
			// multiplier is therefore 2, and at 0.25 health it is expected to equal
			// size.Evaluate(0.25).
			var size = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 2f));
			foreach (var curve in new[] { "_lifetimeMultiplierCurve", "_speedMultiplierCurve", "_sizeMultiplierCurve", "_xMultiplierCurve", "_yMultiplierCurve", "_zMultiplierCurve" })
			{
				Set(view, curve, size);
			}
			Set(view, "_startColorGradient", new Gradient());
			Set(view, "_particleSystem", particles);
			actor.Start();
			Assert.False(particles.isPlaying);

			var shield = new GameObject("shield").AddComponent<DamageController>();
			shield.maxHP = 100f;
			var systemObject = new GameObject("shields");
			// The system object stays inactive while its private tag and shields are written. It
			// is activated only once both are set.
			systemObject.SetActive(false);
			var system = systemObject.AddComponent<EnergyShieldSystem>();
			// The view finds the system through GetShieldSystem, so this tag must match the tag
			// the view asks for.
			Set(system, "_shieldTag", "EnergyShield");
			Set(system, "_shields", new[] { shield });
			systemObject.SetActive(true);
			owner.Add(system);
			Assert.True(particles.isPlaying);
			Assert.Equal(2f, particles.main.startSizeMultiplier);

			// Worked example: 75 damage on 100 max HP leaves 25 HP, so Health is 25 / 100 = 0.25
			// and the particles keep playing.
			shield.AffectHp(new DamageInfo { damage = 75f });
			Assert.Equal(0.25f, system.Health);
			Assert.Equal(size.Evaluate(0.25f), particles.main.startSizeMultiplier);
			Assert.True(particles.isPlaying);

			// The last 25 damage brings the shield to 0 HP. No shield counts as enabled any more,
			// and the particles stop.
			shield.AffectHp(new DamageInfo { damage = 25f });
			Assert.Equal(0, system.EnabledShieldsCount);
			Assert.False(particles.isPlaying);
		}
	}
}
