using System;
using UnityEngine;

namespace Game.Model
{
	/// <summary>
	/// An optional replacement for a float set on a component; unset, the component's own value
	/// stands.
	/// </summary>
	[Serializable]
	public struct FloatItemReference
	{
		[SerializeField] private bool _isSet;
		[SerializeField] private float _value;

		public float GetValue(float ownValue)
		{
			return _isSet ? _value : ownValue;
		}
	}
}
