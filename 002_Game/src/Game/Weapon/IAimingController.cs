using UnityEngine;

namespace Game.Weapon
{
	/// <summary>
	/// The part of an actor that aims its weapons.
	/// </summary>
	public interface IAimingController
	{
		Vector3 currentDirection { get; }
	}
}
