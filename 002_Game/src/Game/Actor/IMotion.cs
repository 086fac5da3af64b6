using System;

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
	}
}
