/*
 * Product catalog with a base URI and two lists, full products and lite products. Each list
 * appears in XML as repeated elements.
 */
using MessagePack;
using ProtoBuf;
using System.Xml.Serialization;
namespace BattleMechs.Client.Message
{
	[MessagePackObject(true)]
	[ProtoContract]
	[XmlType("productListMessage")]
	public class ProductListMessage
	{
		[ProtoMember(1)]
		public string baseUri;
		
		[ProtoMember(2), XmlElement]
		public Collection<ProductMessage> products;
		
		[ProtoMember(3), XmlElement]
		public Collection<ProductLiteMessage> productsLite;
	}
}
