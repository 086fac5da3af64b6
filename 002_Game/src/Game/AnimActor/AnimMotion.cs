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
		private bool _canMove = true;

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
