using System;
using UnityEngine;

namespace Game.Utils
{
	/// <summary>
	/// Marks a serialized enum field as a set of flags of the given enum type, so the inspector
	/// offers several values at once.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class BitMaskAttribute : PropertyAttribute
	{
		public BitMaskAttribute(Type enumType)
		{
			EnumType = enumType;
		}

		public Type EnumType { get; private set; }
	}
}
