// Stands in for JsonFx 1.x's JsonFx.Json.JsonNameAttribute.
using System;

namespace JsonFx.Json
{
	/// <summary>
	/// The JSON key a field or property is written and read under.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class JsonNameAttribute : Attribute
	{
		public JsonNameAttribute(string jsonName)
		{
			Name = jsonName;
		}

		public string Name { get; private set; }
	}
}
