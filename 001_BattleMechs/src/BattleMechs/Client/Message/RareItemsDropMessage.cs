/*
 * Drop list with an id, plus lottery and gacha style ids.
 */
using ProtoBuf;
using System.Xml.Serialization;
using MessagePack;

namespace BattleMechs.Client.Message
{
	[ProtoContract]
	[XmlType("rareItemsDropMessage")]
	[MessagePackObject(true)]
	public class RareItemsDropMessage
	{
		[ProtoMember(1)]
		[XmlElement("id")]
		public string Id;

		[ProtoMember(2)]
		[XmlElement]
		public Collection<DropItem> list;
        
        /// <summary>
        /// LotteryId and GachaStyleId have no ProtoMember, so protobuf-net skips them and only XML
        /// and MessagePack carry them.
        /// </summary>
        [XmlElement("lotteryId")]
	    public string LotteryId;
        [XmlElement("gachaStyleId")]
	    public string GachaStyleId;
	}
}
