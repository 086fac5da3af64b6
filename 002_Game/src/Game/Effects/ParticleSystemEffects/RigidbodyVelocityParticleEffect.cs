/*
 * On each physics step, scales a particle system's emission rate by a curve looked up at the
 * rigidbody's squared speed.
 */
using UnityEngine;

namespace Game.Effects.ParticleSystemEffects
{
	public class RigidbodyVelocityParticleEffect : MonoBehaviour
	{
		[SerializeField]
		private Rigidbody _rigidbody;

		[SerializeField]
		private ParticleSystem _particleSystem;

		[SerializeField, Tooltip("x - square of velocity, y - rate over time multiplier of emission")]
		private AnimationCurve _velocityToParticleEmission;

		private void FixedUpdate()
		{
			// Squared speed avoids a square root, so the curve's x axis uses squared values: a
			// speed of 5 is looked up at x = 25.
			var velocity = _rigidbody.velocity.sqrMagnitude;
			// The emission module is a struct wrapper, and setting its multiplier still writes
			// through to the particle system.
			var particleEmissionModule = _particleSystem.emission;
			particleEmissionModule.rateOverTimeMultiplier = _velocityToParticleEmission.Evaluate(velocity);
		}
	}
}
