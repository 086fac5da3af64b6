using System.Collections.Generic;
using GeneratedSerializers.Resolvers;
using MessagePack;

namespace BattleMechs.Client
{
	/// <summary>
	/// The compact format of REST answers: a request asks for it with RequestHeaders, and an answer
	/// of this content type is read with the generated formatters.
	/// </summary>
	public static class MsgPackContent
	{
		public const string ContentType = "application/x-msgpack";

		public static Dictionary<string, string> RequestHeaders
		{
			get { return new Dictionary<string, string> { { "Accept", ContentType } }; }
		}

		public static IFormatterResolver Resolver
		{
			get { return GeneratedResolver.Instance; }
		}
	}
}
