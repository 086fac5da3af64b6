/*
 * Shard description: id, sku list, hard and soft sell prices as ints, and icon and locale keys,
 * with lowercase XML element names.
 */
using System.Xml.Serialization;
using MessagePack;

namespace BattleMechs.Client.Message
{
    [XmlType("shardInfo")]
    [MessagePackObject(true)]
    public class ShardInfo
    {
        [XmlElement("id")]
        public string Id;

        [XmlElement("skuList")]
        public Collection<string> SkuList;

        [XmlElement("sellPriceHard")]
        public int SellPriceHard;

        [XmlElement("sellPriceSoft")]
        public int SellPriceSoft;

        [XmlElement("iconKey")]
        public string IconKey;

        [XmlElement("localeKey")]
        public string LocaleKey;
    }
}
