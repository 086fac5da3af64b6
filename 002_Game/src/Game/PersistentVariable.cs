using System;
using UnityEngine;

namespace Game
{
	/// <summary>
	/// A value kept in an asset, so every scene that references the asset shares it. Changed is
	/// raised when a different value is set.
	/// </summary>
	public abstract class PersistentVariable<T> : ScriptableObject, IPersistentVariable<T>
	{
		[SerializeField] private T _value;

		public event Action Changed;

		public T Value
		{
			get { return _value; }
			set
			{
				if (Equals(_value, value))
					return;
				_value = value;
				var changed = Changed;
				if (changed != null)
					changed();
			}
		}
	}
}
