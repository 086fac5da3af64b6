/*
 * A value of type T that can be read and set, with a Changed event.
 */
using UnityEngine;

namespace Game
{
	public interface IPersistentVariable<T>
	{
		event System.Action Changed;

		T Value { get; set; }
	}
}
