using UnityEngine;

namespace Game.Actor
{
	/// <summary>
	/// An actor whose body moves in physics.
	/// </summary>
	public interface IPhysical
	{
		Rigidbody rigidbody { get; }
	}
}
