// Stands in for Unity's UnityEngine.Serialization.FormerlySerializedAsAttribute: the old name of a renamed serialized field.
using System;

namespace UnityEngine.Serialization
{
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true, Inherited = false)]
	public class FormerlySerializedAsAttribute : Attribute
	{
		private readonly string m_oldName;

		public FormerlySerializedAsAttribute(string oldName)
		{
			m_oldName = oldName;
		}

		public string oldName
		{
			get { return m_oldName; }
		}
	}
}
