/*
 * A continuous beam weapon. Each shot raycasts from the last shot position and points the
 * ProtonStream at the hit, or at the end of range. It emits a hit particle and applies
 * distance-scaled damage, which a target's damage-over-time accumulator can scale. Each shot
 * pushes back a deactivation time, and DoUpdate turns the stream off once that time passes without
 * a new shot.
 */
using Game.Common;
using Game.Damage;
using UnityEngine;

namespace Game.Weapon
{
	public class ProtonStreamWeapon : UpdatableShootingWeapon
	{
		private const      float       RaycastItarationOffset = 0.1f;

		[SerializeField]
		protected float            _deactivationDelay;

		[SerializeField]
		protected float            _energyMaxRange;

		[SerializeField]
		protected float            _accumulationRate;

		[SerializeField]
		private float              _hitParticleOffset          = 0.0f;

		[SerializeField]
		private float              _hitParticleLifetimeMin;

		[SerializeField]
		private float              _hitParticleLifetimeRange   = 0.0f;

		[SerializeField]
		private float              _hitParticleSizeMin;

		[SerializeField]
		private float              _hitParticleSizeRange       = 0.0f;

		[SerializeField]
		private float              _hitParticleRotationMin;

		[SerializeField]
		private float              _hitParticleRotationRange;

		[SerializeField]
		private ParticleSystem     _hitParticleSystem   = null;

		[SerializeField]
		private ProtonStream       _stream              = null;

		private float                         _timeToEnergyMeshDeactivation = 0.0f;
		private bool                          _isEnergyMeshActive           = false;
		private ParticleSystem.EmitParams     _hitParticle;

		public  float                    accumulationRate { get { return _accumulationRate; } }

		/// <summary>
		/// The setter keeps the value no lower than maxRange, so hits within ray range never get a
		/// negative falloff.
		/// </summary>
		public  float                    energyMaxRange   { get { return _energyMaxRange; } set { _energyMaxRange = Mathf.Max(value, maxRange); } }

		protected override void Awake()
		{
			base.Awake();

			if (null != _hitParticleSystem)
			{
				// Emit parameters start from the hit system's own defaults; ProcessHit overrides
				// lifetime, size and rotation for each hit.
				_hitParticle.startLifetime = _hitParticleSystem.startLifetime;
				_hitParticle.startColor    = _hitParticleSystem.startColor;
				_hitParticle.velocity      = new Vector3(0.0f, 0.0f, _hitParticleSystem.startSpeed);
			}

			// One damage info object is created here and reused for every hit.
			damageInfo          = new HitDamageInfo();
			damageInfo.causer   = this;
			_stream.enabled     = false;
		}

		protected override void MakeShot()
		{
			RaycastHit  hit;
			Vector3     position     = lastShotPosition;

			damageInfo.serverShotTime = ServerShotTime();
			float   length            = maxRange;

			while (true)
			{
				if (Physics.Raycast(position, lastShotDirection, out hit, length, (int)CollisionLayerMask))
				{
					IHitable    target = Iface.FindIface<IHitable>(hit.collider.gameObject);

					// A hit on a collider owned by this weapon's actor is stepped past by
					// RaycastItarationOffset and the ray is cast again. Any other hit, including
					// one with no IHitable, stops the beam there.
					if (null == target || !ReferenceEquals(target.owner, actor))
					{
						_stream.SetTarget(hit.point);
						ProcessHit(target, ref hit);
						break;
					}

					position  = hit.point + lastShotDirection * RaycastItarationOffset;
					length   -= RaycastItarationOffset;
				}
				else
				{
					_stream.SetTarget(position + transform.forward * length);
					break;
				}
			}

			_timeToEnergyMeshDeactivation = Time.time + _deactivationDelay;

			// The stream is enabled and updates are required only on the first shot of a burst, so
			// DoUpdate can later turn both off.
			if (!_stream.enabled)
			{
				_stream.enabled = true;
				RequireUpdate();
			}

			base.MakeShot();
		}

		protected virtual void ProcessHit(IHitable hitable, ref RaycastHit hit)
		{
			// Create a hit effect
			if (null != _hitParticleSystem)
			{
				uint  seed  = Utils.Rand.instance.uintValue;
				// One random coefficient drives lifetime, size and rotation together: 0.5 puts
				// each of them halfway through its range.
				float coef  = Utils.Rand.GetFloatValue(seed);

				_hitParticle.randomSeed = seed;
				_hitParticle.position = new Vector3(0.0f, 0.0f, hit.distance - _hitParticleOffset);
				_hitParticle.startLifetime = _hitParticleLifetimeMin + _hitParticleLifetimeRange * coef;
				_hitParticle.startSize     = _hitParticleSizeMin + _hitParticleSizeRange * coef;
				_hitParticle.rotation      = _hitParticleRotationMin + _hitParticleRotationRange * coef;

				_hitParticleSystem.Emit(_hitParticle, 1);
			}

			Vector3 point = hit.point;
			ProcessHit(hitable, point, hit.normal);
			CalculateDamageValue(hitable, point, hit);
		}

		protected virtual void CalculateDamageValue(IHitable hitable, Vector3 hitPoint, RaycastHit hit)
		{
			if (hitable != null)
			{
				IDamageController damageController = hitable.damageController;
				if (damageController != null && (1 << hit.collider.gameObject.layer & (int) DamageLayerMask) != 0)
				{
					// Falloff is linear in distance and scaled by shotInterval, so damage per
					// second does not depend on fire rate. Interval 0.1, energyMaxRange 20 and
					// distance 5 give 0.1 × 15 / 20 = 0.075.
					float damageCoef = this.shotInterval * (_energyMaxRange - hit.distance) / _energyMaxRange;
					float effectiveDamage = Damage;

					IDOTController dotController = hitable.dotController;
					if (dotController != null)
					{
						float tickToApply = _accumulationRate * damageCoef;
						// The accumulator takes this shot's tick and returns a multiplier for the
						// base damage.
						effectiveDamage *= dotController.AccumulateValue(tickToApply, ref hitPoint);
					}

					damageInfo.damage = effectiveDamage * damageCoef;
					damageInfo.HitPoint = hitPoint;
					damageInfo.DistanceSqr = WeaponUtils.GetDamageDistanceSqrForClanQuest(this, hitable);
					damageController.AffectHp(damageInfo);
				}
			}
		}

		private HitDamageInfo       damageInfo    { get; set; }

		public override void DoUpdate()
		{
			base.DoUpdate();

			if (_stream.enabled && _timeToEnergyMeshDeactivation <= Time.time)
			{
				_stream.enabled = false;
				UnrequireUpdate();
			}
		}
	}
}
