/*
 * Adds drain from mech movement and a low-energy speed penalty to energy regeneration. Each update
 * first subtracts consumption in proportion to motion speedFactor, then runs the base regeneration
 * and clamping. Below limitSpeedEnergyMax, it scales the motion's speedScale linearly between the
 * minimum and maximum. _motion is set in OnActorStart, which has to run before the controller is
 * enabled.
 */
using System;
using Game.Actor;
using Game.Common;
using UnityEngine;

public class MechEnergyController : ActorEnergyController
{
	[Serializable]
	public class Config
	{
		public float motionEnergyConsumptionRate;
		public float limitSpeedEnergyMax;
		public float limitSpeedScaleMin;
		public float limitSpeedScaleMax;
	}

	public float motionEnergyConsumptionRate { get; set; }
	public float limitSpeedEnergyMax { get; private set; }
	public float limitSpeedScaleMin { get; private set; }
	public float limitSpeedScaleMax { get; private set; }

	private IMotion _motion;
	private float _speedScale;
	private float _limitSpeedScaleRate;

	public MechEnergyController(ActorEnergyController.Config actorEnergyConfig, Config mechEnergyConfig) : base(actorEnergyConfig)
	{
		motionEnergyConsumptionRate = mechEnergyConfig.motionEnergyConsumptionRate;
		SetSpeedLimit(mechEnergyConfig.limitSpeedEnergyMax, mechEnergyConfig.limitSpeedScaleMin, mechEnergyConfig.limitSpeedScaleMax);
	}

	public void SetSpeedLimit(float limitEnergyMax, float speedScaleMin, float speedScaleMax)
	{
		limitSpeedEnergyMax = limitEnergyMax;
		limitSpeedScaleMin = speedScaleMin;
		limitSpeedScaleMax = speedScaleMax;
		// Slope from the minimum scale at zero energy up to the maximum scale at the threshold.
		// For example, with threshold 20, min 0.5 and max 1 the rate is 0.025, so energy 10 gives
		// a scale of 0.75.
		_limitSpeedScaleRate = (speedScaleMax - speedScaleMin) / limitEnergyMax;
		_speedScale = 1f;
	}

	public override void DoUpdate()
	{
		// The drain comes before base.DoUpdate, so the clamp to zero and maxEnergy covers both
		// drain and regeneration.
		energy -= motionEnergyConsumptionRate * _motion.speedFactor * Time.deltaTime;
		base.DoUpdate();
		if (energy < limitSpeedEnergyMax)
		{
			var newScale = limitSpeedScaleMin + _limitSpeedScaleRate * energy;
			// Multiplying by the ratio of the new factor to the previous one swaps only this
			// controller's factor and keeps other multipliers. For example, 1.2 × 0.75 = 0.9, and
			// the next frame's 0.8 gives 0.9 × 0.8 / 0.75 = 0.96.
			_motion.speedScale *= newScale / _speedScale;
			_speedScale = newScale;
		}
		else if (_speedScale != 1f)
		{
			// Dividing out the last applied factor restores the speedScale as it was before the
			// penalty.
			_motion.speedScale /= _speedScale;
			_speedScale = 1f;
		}
	}

	public override void OnActorStart()
	{
		base.OnActorStart();
		_motion = Iface.FindIface<IMotion>(actor);
	}

	protected override void RemoveComponent()
	{
		_motion = null;
		base.RemoveComponent();
	}
}
