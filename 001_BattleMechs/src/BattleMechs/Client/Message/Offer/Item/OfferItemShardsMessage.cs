/*
 * A shard id with a long count. MessagePack keys the fields by member name, and the type has no
 * protobuf contract.
 */
using MessagePack;
using System.Xml.Serialization;
namespace BattleMechs.Client.Message.Offer.Item
{
	[MessagePackObject(true)]
	[XmlType("offerItemShardsMessage")]
	public class OfferItemShardsMessage 
	{
		public string shardId;
		public long count;
	}
}
