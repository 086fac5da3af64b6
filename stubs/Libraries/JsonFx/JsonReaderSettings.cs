// Stands in for JsonFx 1.x's JsonFx.Json.JsonReaderSettings.
namespace JsonFx.Json
{
	public class JsonReaderSettings
	{
		/// <summary>
		/// The key holding an object's type name; such an object is read as that type.
		/// </summary>
		public string TypeHintName { get; set; }
	}
}
