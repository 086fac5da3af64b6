using System;
using Game.Actor;
using Scripts.Utils;
using UnityEngine;

namespace Game.AnimActor
{
	/// <summary>
	/// The walking motion of an animated actor: whether it may move, how fast, and where its body
	/// faces. A locked direction keeps the body's heading to what RotateTo sets.
	/// </summary>
	public class AnimMotion : MonoBehaviour, IMotion
	{
		/// <summary>
		/// Metres a second at full speed (the walk animation's root motion).
		/// </summary>
		[SerializeField]
		private float _walkSpeed;

		private bool _canMove = true;
		private Vector3 _targetDirection;
		private float _damping;

		public event Action<bool> CanMoveChanged;

		public bool CanMove
		{
			get { return _canMove; }
			set
			{
				if (_canMove == value)
				{
					return;
				}

				_canMove = value;
				CanMoveChanged.SafeInvoke(_canMove);
			}
		}

		public float speedFactor { get; set; }

		public float speedScale { get; set; } = 1f;

		public bool directionLocked { get; set; }

		public Vector3 moveDirection { get; private set; }

		public void Move(Vector3 direction, float speedFactor, float damping)
		{
			_targetDirection = direction;
			_damping = damping;
			this.speedFactor = speedFactor;
		}

		/// <summary>
		/// The walking direction closes the part 1 - e^(-damping * dt) of its gap to the target
		/// each frame; then the body walks.
		/// </summary>
		private void Update()
		{
			if (moveDirection != _targetDirection)
			{
				Vector3 direction = Vector3.Lerp(moveDirection, _targetDirection, 1f - (float)Math.Exp(-_damping * Time.deltaTime));
				moveDirection = direction.sqrMagnitude > 0f ? direction.normalized : direction;
			}

			Walk();
		}

		/// <summary>
		/// While it may move, the body steps along the walking direction at its share of the top
		/// speed and, unless its direction is locked, faces that way.
		/// </summary>
		private void Walk()
		{
			if (!_canMove || speedFactor <= 0f || moveDirection.sqrMagnitude == 0f)
			{
				return;
			}

			transform.position += moveDirection * (speedFactor * speedScale * _walkSpeed * Time.deltaTime);
			if (!directionLocked)
			{
				RotateTo(moveDirection);
			}
		}

		/// <summary>
		/// Turns the body to the direction, kept level; a direction straight up or down is ignored.
		/// </summary>
		public void RotateTo(Vector3 direction)
		{
			direction.y = 0f;
			if (direction.sqrMagnitude > 0f)
			{
				transform.rotation = Quaternion.LookRotation(direction);
			}
		}
	}
}
