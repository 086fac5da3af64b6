// Stands in for JsonFx 1.x's JsonFx.Json.JsonWriter, handing on to Newtonsoft.Json.
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace JsonFx.Json
{
	/// <summary>
	/// Writes objects as JSON: public fields and properties, named by [JsonName].
	/// </summary>
	public class JsonWriter
	{
		private readonly TextWriter _output;
		private readonly JsonWriterSettings _settings;

		public JsonWriter(TextWriter output, JsonWriterSettings settings)
		{
			_output = output;
			_settings = settings;
		}

		/// <summary>
		/// Compact JSON without type hints.
		/// </summary>
		public static string Serialize(object value)
		{
			using (var output = new StringWriter())
			{
				new JsonWriter(output, new JsonWriterSettings()).Write(value);
				return output.ToString();
			}
		}

		public void Write(object value)
		{
			var serializer = JsonContract.Serializer(_settings.TypeHintName, _settings.UseXmlSerializationAttributes);
			var token = value == null ? JValue.CreateNull() : JToken.FromObject(value, serializer);
			JsonContract.RenameTypeKeys(token, JsonContract.TypeKey, _settings.TypeHintName);
			_output.Write(token.ToString(_settings.PrettyPrint ? Formatting.Indented : Formatting.None));
		}
	}
}
