using ProtoBuf;

namespace BattleMechs.Client.Api
{
	/// <summary>
	/// IsSpecified separates "leave unchanged" from a new value, which may itself be null or empty.
	/// </summary>
	[ProtoContract]
	public class StringProperty : IOptionalProperty<string>
	{
		public static StringProperty None()
		{
			return new StringProperty
			{
				IsSpecified = false,
				Value = default(string)
			};
		}

		public static StringProperty With(string value)
		{
			return new StringProperty
			{
				IsSpecified = true,
				Value = value
			};
		}

		[ProtoMember(1)]
		public bool IsSpecified { get; set; }

		[ProtoMember(2)]
		public string Value { get; set; }
	}
}
