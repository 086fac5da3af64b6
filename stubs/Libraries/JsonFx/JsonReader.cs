// Stands in for JsonFx 1.x's JsonFx.Json.JsonReader, handing on to Newtonsoft.Json.
using System.IO;
using Newtonsoft.Json.Linq;

namespace JsonFx.Json
{
	/// <summary>
	/// Reads JSON into objects; members match by [JsonName] or their own name.
	/// </summary>
	public class JsonReader
	{
		private readonly TextReader _input;
		private readonly JsonReaderSettings _settings;

		public JsonReader(TextReader input, JsonReaderSettings settings)
		{
			_input = input;
			_settings = settings;
		}

		/// <summary>
		/// Reads the rest of the input as T, or as the type its type hint names.
		/// </summary>
		public T Deserialize<T>()
		{
			var token = JToken.Parse(_input.ReadToEnd());
			JsonContract.RenameTypeKeys(token, _settings.TypeHintName, JsonContract.TypeKey);
			return token.ToObject<T>(JsonContract.Serializer(_settings.TypeHintName, false));
		}
	}
}
