using System;
using UnityEngine;

namespace Game.Actor
{
	/// <summary>
	/// How an actor moves: whether it may move at all, the share of its top speed it uses now, and
	/// a scale on that top speed.
	/// </summary>
	public interface IMotion
	{
		bool CanMove { get; }

		event Action<bool> CanMoveChanged;

		/// <summary>
		/// 0 when standing, 1 at full speed.
		/// </summary>
		float speedFactor { get; set; }

		float speedScale { get; set; }

		/// <summary>
		/// The level direction the actor walks in, of length 1 (or zero before any move).
		/// </summary>
		Vector3 moveDirection { get; }

		/// <summary>
		/// Walks in the direction at the speed factor; the walking direction turns to it at the
		/// damping rate (per second).
		/// </summary>
		void Move(Vector3 direction, float speedFactor, float damping);
	}
}
