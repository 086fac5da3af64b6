using System.Collections.Generic;
using UnityEngine;

namespace Game.Weapon
{
	/// <summary>
	/// A particle gun whose shots are rockets flying to the aimed point (the target's aim point,
	/// else the end of the weapon's range). Each update steers every rocket toward its point and
	/// moves it; a rocket that meets a collider on its way damages what it hit and is gone, and one
	/// that outlives _rocketLifetime just burns out.
	/// </summary>
	public class RocketLauncher : ParticleGun
	{
		[SerializeField]
		private float _rocketSpeed = 30f;
		[SerializeField]
		[Tooltip("How fast a rocket's velocity turns toward its target, per second")]
		private float _homing = 2f;
		[SerializeField]
		private float _rocketLifetime = 5f;

		protected int _rocketCount;

		private readonly List<Rocket> _rockets = new List<Rocket>();
		private readonly List<ParticleSystem.Particle> _rocketParticles = new List<ParticleSystem.Particle>();

		/// <summary>
		/// Rockets keep the weapon updating until the last one is gone.
		/// </summary>
		public override void DoUpdate()
		{
			if (0 < _rocketCount)
			{
				UpdateRockets();
			}

			base.DoUpdate();
		}

		protected override void EmitParticles(Vector3 targetPosition)
		{
			for (int i = 0; i < numProjectilesPerShot; i++)
			{
				var particle = new ParticleSystem.Particle();
				particle.position = lastShotPosition;
				particle.velocity = lastShotDirection * _rocketSpeed;
				_rocketParticles.Add(particle);
				_rockets.Add(new Rocket { targetPosition = targetPosition, endTime = Time.time + _rocketLifetime });
			}

			if (_rocketCount == 0)
			{
				RequireUpdate();
			}

			_rocketCount = _rockets.Count;
		}

		protected void UpdateRockets()
		{
			for (int i = _rockets.Count - 1; i >= 0; i--)
			{
				var particle = _rocketParticles[i];
				var hit = new RaycastHit();
				if (UpdateRocket(ref particle, ref hit, _rockets[i]))
				{
					Hit(hit);
					RemoveRocket(i);
				}
				else if (Time.time > _rockets[i].endTime)
				{
					RemoveRocket(i);
				}
				else
				{
					_rocketParticles[i] = particle;
				}
			}

			if (_rocketCount == 0)
			{
				UnrequireUpdate();
			}
		}

		/// <summary>
		/// Turns the rocket's velocity toward its target and moves it one frame on; true when a
		/// collider lies on that step, with the rocket placed at the hit point.
		/// </summary>
		protected virtual bool UpdateRocket(ref ParticleSystem.Particle rocketParticle, ref RaycastHit hit, Rocket rocket)
		{
			float dt = Time.deltaTime;
			Vector3 toTarget = rocket.targetPosition - rocketParticle.position;
			rocketParticle.velocity = Vector3.Lerp(rocketParticle.velocity, toTarget.normalized * _rocketSpeed,
				Mathf.Clamp01(_homing * dt));

			Vector3 step = rocketParticle.velocity * dt;
			if (Physics.Raycast(rocketParticle.position, step.normalized, out hit, step.magnitude, _collisionLayerMask))
			{
				rocketParticle.position = hit.point;
				return true;
			}

			rocketParticle.position += step;
			return false;
		}

		private void RemoveRocket(int index)
		{
			_rockets.RemoveAt(index);
			_rocketParticles.RemoveAt(index);
			_rocketCount = _rockets.Count;
		}
	}
}
