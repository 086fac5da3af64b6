// Stands in for JsonFx 1.x's member rules and type hints, handed on to Newtonsoft.Json.
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace JsonFx.Json
{
	/// <summary>
	/// Names members by [JsonName], drops [XmlIgnore] ones when asked, and moves type hints between
	/// the settings' key and Newtonsoft's "$type".
	/// </summary>
	internal sealed class JsonContract : DefaultContractResolver
	{
		/// <summary>
		/// Where Newtonsoft reads and writes type names.
		/// </summary>
		public const string TypeKey = "$type";

		private readonly bool _useXmlAttributes;

		private JsonContract(bool useXmlAttributes)
		{
			_useXmlAttributes = useXmlAttributes;
		}

		public static JsonSerializer Serializer(string typeHintName, bool useXmlAttributes)
		{
			return JsonSerializer.Create(new JsonSerializerSettings
			{
				ContractResolver = new JsonContract(useXmlAttributes),
				TypeNameHandling = string.IsNullOrEmpty(typeHintName) ? TypeNameHandling.None : TypeNameHandling.Objects,
				MetadataPropertyHandling = MetadataPropertyHandling.ReadAhead
			});
		}

		/// <summary>
		/// Renames every type key in the tree, in place, keeping its position.
		/// </summary>
		public static void RenameTypeKeys(JToken token, string from, string to)
		{
			if (string.IsNullOrEmpty(from) || string.IsNullOrEmpty(to))
			{
				return;
			}
			var obj = token as JObject;
			if (obj != null)
			{
				var key = obj.Property(from);
				if (key != null)
				{
					key.Replace(new JProperty(to, key.Value));
				}
			}
			foreach (var child in token.Children().ToList())
			{
				RenameTypeKeys(child is JProperty ? ((JProperty)child).Value : child, from, to);
			}
		}

		protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
		{
			var property = base.CreateProperty(member, memberSerialization);
			var jsonName = member.GetCustomAttribute<JsonNameAttribute>();
			if (jsonName != null && !string.IsNullOrEmpty(jsonName.Name))
			{
				property.PropertyName = jsonName.Name;
			}
			if (_useXmlAttributes && member.IsDefined(typeof(XmlIgnoreAttribute)))
			{
				property.Ignored = true;
			}
			return property;
		}
	}
}
