// Stands in for Zenject's InjectableInfo (used by the game's copy of Zenject.PostInjectableInfo).
using System;

namespace Zenject
{
	/// <summary>
	/// One thing the container fills: an [Inject] field or property, or a parameter of a
	/// constructor or [Inject] method.
	/// </summary>
	public class InjectableInfo
	{
		internal InjectableInfo(Type memberType, object identifier, bool optional, Action<object, object> setter)
		{
			MemberType = memberType;
			Identifier = identifier;
			Optional = optional;
			Setter = setter;
		}

		internal Type MemberType { get; private set; }

		internal object Identifier { get; private set; }

		internal bool Optional { get; private set; }

		/// <summary>
		/// Sets the field or property on an instance; null for a parameter.
		/// </summary>
		internal Action<object, object> Setter { get; private set; }
	}
}
