/*
 * Short product record with sku, product type, amount, a double price and a server-disabled flag,
 * as protobuf fields 1 to 5.
 */
using ProtoBuf;
using System.Xml.Serialization;
using MessagePack;

namespace BattleMechs.Client.Message
{
    [ProtoContract]
    [XmlType("productLiteMessage")]
    [MessagePackObject(true)]
    public class ProductLiteMessage
    {
        [ProtoMember(1)]
        public string sku;

        [ProtoMember(2)]
        public string productType;

        [ProtoMember(3)]
        public int amount;

        [ProtoMember(4)]
        public double price;

        [ProtoMember(5)]
        public bool disabledByServer;
    }
}
