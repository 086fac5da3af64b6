/*
 * This test drives an AnimMotion on a mech whose MechEnergyController starts at 10 of 10 energy
 * and drains 5 per second of motion. Below 5 energy, speedScale falls from 1 toward 0.5. It checks
 * the scale at two energy levels and then shows that a mech standing still drains nothing.
 */
using Game.Actor;
using Game.AnimActor;
using UnityEngine;
using Xunit;

namespace Tests.Abilities
{
	/// <summary>
	/// Moving drains a mech's energy, and below the speed limit's energy the mech slows down with
	/// it.
	/// </summary>
	public class MechEnergyTests
	{
		[Fact]
		public void MovingDrainsEnergyAndLowEnergySlowsTheMech()
		{
			EngineLoop.Reset();
			var mech = new GameObject("mech");
			var actor = mech.AddComponent<Actor>();
			var motion = mech.AddComponent<AnimMotion>();
			var energy = new MechEnergyController(
				new ActorEnergyController.Config { maxEnergy = 10f, startEnergy = 10f },
				new MechEnergyController.Config
				{
					motionEnergyConsumptionRate = 5f,
					limitSpeedEnergyMax = 5f,
					limitSpeedScaleMin = 0.5f,
					limitSpeedScaleMax = 1f
				});
			energy.actor = actor;
			actor.Start();
			energy.isEnabled = true;

			// At full speed the drain rate is 5, so going from 10 to just under 5 takes about a
			// second.
			motion.speedFactor = 1f;
			EngineLoop.RunUntil(() => energy.energy < 5f, 60);
			// Just under the 5-energy limit the scale is still near its maximum of 1.
			Assert.InRange(motion.speedScale, 0.95f, 1f);

			EngineLoop.RunUntil(() => energy.energy <= 2.5f, 60);
			// The bounds fit a linear map from 0–5 energy onto 0.5–1 scale: at 2.5 energy, 0.5 +
			// (2.5 / 5) × 0.5 = 0.75.
			Assert.InRange(motion.speedScale, 0.72f, 0.78f);

			// With speedFactor 0, ten frames must leave the energy exactly unchanged.
			motion.speedFactor = 0f;
			var left = energy.energy;
			EngineLoop.RunFrames(10);
			Assert.Equal(left, energy.energy);
		}
	}
}
