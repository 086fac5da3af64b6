/*
 * Adds an optional wind-up to rocket shots. When _delayEmitParticle is positive, a scheduled shot
 * first raises StartShotingEvent, and TryShot then waits that many seconds while updates stay
 * required. MakeShot and Reload end the pending shot.
 */
using UnityEngine;

namespace Game.Weapon
{
	public class DelayedRocketLauncher : RocketLauncher
	{
		[SerializeField]
		private float  _delayEmitParticle    = 0.0f;

		public   event System.Action<IShootingWeapon> StartShotingEvent;

		private float  _delayedParticleShotTime = 0.0f;

		public override void DoUpdate()
		{
			if (0 < _rocketCount)
				UpdateRockets();

			if (isReloading || ammo < _ammoConsumptionPerShot)
				return;

			float ct = Time.time;
			if (_delayEmitParticle > 0.0f)
			{
				if (Time.time < _nextShotMinTime)
					return;

				if (0.0f == _delayedParticleShotTime && 0 < scheduledShotCount)
				{
					// A zero _delayedParticleShotTime means no shot is pending. With a delay of
					// 0.5 armed at time 10, the shot fires on the first update after 10.5.
					_delayedParticleShotTime = ct + _delayEmitParticle;

					if (null != StartShotingEvent)
						StartShotingEvent(this);

					RequireUpdate();
				}

				if (_delayedParticleShotTime > ct)
					return;
			}

			if (0 < scheduledShotCount || _delayedParticleShotTime > 0.0f)
				TryShot();
		}

		protected override void MakeShot()
		{
			base.MakeShot();

			if (_delayedParticleShotTime > 0.0f)
			{
				UnrequireUpdate();
				_delayedParticleShotTime = 0.0f;
			}
		}

		public override void Reload(float newAmmo, bool lockShooting)
		{
			base.Reload(newAmmo, lockShooting);

			if (_delayedParticleShotTime > 0.0f)
			{
				UnrequireUpdate();
				_delayedParticleShotTime = 0.0f;
			}

			scheduledShotCount = 0;
		}

		protected override void SetScheduledShotCount(int value)
		{
			if (value == 0)
			{
				// While a shot is pending the count never drops below 1, so clearing the schedule
				// does not cancel it.
				if (0.0f < _delayedParticleShotTime)
					value = 1;
			}

			base.SetScheduledShotCount(value);
		}
	}
}
