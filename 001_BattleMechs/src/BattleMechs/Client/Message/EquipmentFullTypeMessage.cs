using System.Xml.Serialization;
using ProtoBuf;
using System.Collections.Generic;
using MessagePack;

namespace BattleMechs.Client.Message
{
    /// <summary>
    /// Extends FullTypeMessage with impact type, tags and shop parameter lists. The new members
    /// have no ProtoMember, so only XML and MessagePack carry them, while protobuf sends just the
    /// base fields under subtype 100.
    /// </summary>
    [ProtoContract]
	[XmlType("equipmentFullTypeMessage")]
    [MessagePack.MessagePackObject(true)]
    public class EquipmentFullTypeMessage : FullTypeMessage
    {
        [XmlElement("impactType")]
        public int ImpactType;

        [XmlElement("tagsList")]
        public List<string> TagsList;

        [XmlElement("paramsInShopPreview")]
        public List<ValueWithNameAndUnit> ParamsInShopPreview;

        [XmlElement("paramsInShopExpanded")]
        public List<ValueWithNameAndUnit> ParamsInShopExpanded;
    }
}
