// Stands in for JsonFx 1.x's JsonFx.Json.JsonWriterSettings.
namespace JsonFx.Json
{
	public class JsonWriterSettings
	{
		/// <summary>
		/// Indents the output.
		/// </summary>
		public bool PrettyPrint { get; set; }

		/// <summary>
		/// The key under which each object's type name is written first; none when empty.
		/// </summary>
		public string TypeHintName { get; set; }

		/// <summary>
		/// Leaves out members marked [XmlIgnore].
		/// </summary>
		public bool UseXmlSerializationAttributes { get; set; }
	}
}
