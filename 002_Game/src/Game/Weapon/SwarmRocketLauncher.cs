/*
 * Rocket launcher in which a rocket that comes within a set distance of its target gets back the
 * velocity it had before the base update. This discards any velocity change that update made, from
 * then on.
 */
using UnityEngine;

namespace Game.Weapon
{
	public class SwarmRocketLauncher : RocketLauncher
	{
		[SerializeField]
		private float _swarmReleaseDistanceToTarget;

		protected override bool UpdateRocket(ref ParticleSystem.Particle rocketParticle, ref RaycastHit hit, Rocket rocket)
		{
			Vector3 velocity = rocketParticle.velocity;
			bool collided = base.UpdateRocket(ref rocketParticle, ref hit, rocket);

			Vector3 rocketPosition = rocketParticle.position;
			Vector3 targetPosition = rocket.targetPosition;
			if (Vector3.Distance(targetPosition, rocketPosition) < _swarmReleaseDistanceToTarget || rocket.isSwarm)
			{
				// The flag persists on the rocket, so once released it stays released even if it
				// moves farther away again.
				rocket.isSwarm = true;
				rocketParticle.velocity = velocity;
			}

			return collided;
		}
	}
}
