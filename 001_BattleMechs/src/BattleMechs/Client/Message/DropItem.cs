/*
 * Pairs a nickname with content item info from the gacha reward namespace for one dropped item.
 */
using BattleMechs.Client.Message.Gacha.Reward;
using System.Xml.Serialization;
using MessagePack;

namespace BattleMechs.Client.Message
{
    [XmlType("dropItem")]
    [MessagePackObject(true)]
    public class DropItem
    {
        public string nickname;

        [XmlElement("contentItemInfo")]
        public ContentItemInfo ContentItemInfo;
    }
}
