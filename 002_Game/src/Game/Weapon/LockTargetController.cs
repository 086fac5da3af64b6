using System;
using Game.Actor;
using Game.Common;
using Game.Team;
using UnityEngine;

namespace Game.Weapon
{
	/// <summary>
	/// An actor's target: while detecting, the nearest enemy it may aim at within the detect
	/// distance; a locked target is kept (detection waits) until it can't be aimed at, dies or goes
	/// out of reach. Aiming gives the direction to a point and the projectile's flight time to it.
	/// </summary>
	public class LockTargetController : BehaviourActorComponent, ITargetController
	{
		[SerializeField]
		private float _maxDetectDistance = 100f;

		private IAimTarget _target;
		private bool _isLocked;

		public event Action<IAimTarget> TargetChangedEvent;

		/// <summary>
		/// Locked or not, after each change.
		/// </summary>
		public event Action<bool> LockStateChange;

		public bool isDetectTargetEnabled { get; set; } = true;

		public IAimTarget Target
		{
			get { return _target; }
			set
			{
				if (_target == value)
				{
					return;
				}
				_target = value;
				if (_target == null)
				{
					SetLocked(false);
				}
				if (TargetChangedEvent != null)
				{
					TargetChangedEvent(_target);
				}
			}
		}

		public IAimTarget target
		{
			get { return _target; }
		}

		public bool isLocked
		{
			get { return _isLocked; }
		}

		public float maxDetectDistance
		{
			get { return _maxDetectDistance; }
			set { _maxDetectDistance = value; }
		}

		public Vector3 originPosition
		{
			get { return transform.position; }
		}

		/// <summary>
		/// To the target's aim point; float.MaxValue without a target.
		/// </summary>
		public float distanceToTarget
		{
			get { return _target != null ? (_target.AimPoint - originPosition).magnitude : float.MaxValue; }
		}

		/// <summary>
		/// Some weapon of the actor reaches the target.
		/// </summary>
		public bool isTargetInWeaponRange
		{
			get
			{
				if (_target == null)
				{
					return false;
				}
				var distance = distanceToTarget;
				foreach (var weapon in GetComponentsInChildren<ShootingWeapon>())
				{
					if (weapon.maxRange >= distance)
					{
						return true;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Locks the current target, or lets a locked one go.
		/// </summary>
		public void LockTarget()
		{
			SetLocked(!_isLocked && _target != null);
		}

		public float GetBaseTargetParameters(out Vector3 directionToTarget)
		{
			if (_target == null)
			{
				directionToTarget = transform.forward;
				return 0f;
			}
			var toTarget = _target.AimPoint - originPosition;
			directionToTarget = toTarget.normalized;
			return toTarget.magnitude;
		}

		public float CalculateTargetParameters(float invProjectileSpeed, out Vector3 direction)
		{
			return CalculateTargetParameters(_target, invProjectileSpeed, out direction);
		}

		/// <summary>
		/// The direction to the position; returns the flight time to it (distance / projectile speed).
		/// </summary>
		public float CalculateTargetParameters(float invProjectileSpeed, Vector3 position, out Vector3 direction)
		{
			var toTarget = position - originPosition;
			direction = toTarget.normalized;
			return toTarget.magnitude * invProjectileSpeed;
		}

		public float CalculateTargetParameters(IAimTarget aimTarget, float invProjectileSpeed, out Vector3 direction)
		{
			if (aimTarget == null)
			{
				direction = transform.forward;
				return 0f;
			}
			return CalculateTargetParameters(invProjectileSpeed, aimTarget.AimPoint, out direction);
		}

		private void Update()
		{
			if (actor == null || actor.actorState != ActorState.Active)
			{
				return;
			}

			if (_target != null && !IsAimable(_target))
			{
				Target = null;
			}

			if (_isLocked || !isDetectTargetEnabled)
			{
				return;
			}
			Target = FindNearestEnemy();
		}

		private IAimTarget FindNearestEnemy()
		{
			var member = actor as ITeamMember;
			if (member == null || member.Team == null || member.Team.next == null)
			{
				return null;
			}

			IAimTarget nearest = null;
			var nearestDistance = float.MaxValue;
			foreach (var enemy in member.Team.next.Members)
			{
				var aimTarget = enemy as IAimTarget;
				if (aimTarget == null || !IsAimable(aimTarget))
				{
					continue;
				}
				var distance = (aimTarget.AimPoint - originPosition).magnitude;
				if (distance < nearestDistance)
				{
					nearest = aimTarget;
					nearestDistance = distance;
				}
			}
			return nearest;
		}

		/// <summary>
		/// A live actor that may be aimed at, within the detect distance.
		/// </summary>
		private bool IsAimable(IAimTarget aimTarget)
		{
			var targetActor = aimTarget as IActor;
			if (targetActor != null && targetActor.actorState != ActorState.Active)
			{
				return false;
			}
			return aimTarget.CanBeAimed(actor) && (aimTarget.AimPoint - originPosition).magnitude <= _maxDetectDistance;
		}

		private void SetLocked(bool locked)
		{
			if (_isLocked == locked)
			{
				return;
			}
			_isLocked = locked;
			if (LockStateChange != null)
			{
				LockStateChange(locked);
			}
		}
	}
}
