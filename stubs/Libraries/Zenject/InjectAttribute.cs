// Stands in for Zenject's InjectAttribute.
using System;

namespace Zenject
{
	/// <summary>
	/// Marks a field, property, method or constructor the container fills. Id picks a binding made
	/// WithId; Optional leaves the member as it is when nothing is bound.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method | AttributeTargets.Constructor)]
	public class InjectAttribute : Attribute
	{
		public object Id { get; set; }

		public bool Optional { get; set; }
	}
}
