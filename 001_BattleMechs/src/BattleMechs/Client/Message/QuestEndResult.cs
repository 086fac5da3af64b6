/*
 * Quest list extended with result fields: money amounts, premium time, influence, item type,
 * shards, honor and a wallet update. QuestList declares this class with ProtoInclude 100, so
 * protobuf-net writes tags 1 to 9 inside sub-message 100, where they do not clash with the base
 * tags.
 */
using BattleMechs.Client.Message.Chest;
using ProtoBuf;
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace BattleMechs.Client.Message
{
    [ProtoContract]
    [XmlType("questEndResult")]
    public class QuestEndResult : QuestList
    {
        [ProtoMember(1)]
        public int hardMoney;
        [ProtoMember(2)]
        public long softMoney;
        [ProtoMember(3)]
        public int rpMoney;
        [ProtoMember(4)]
        public long premiumUntil;
        [ProtoMember(5)]
        public int influence;

        [ProtoMember(6)]
        public string itemType;

        [ProtoMember(7)][XmlElement("shards")]
        public Collection<IdWithLong> Shards;
        
        [ProtoMember(8)][XmlElement("honor")]
        public int Honor;
        
        [ProtoMember(9)][XmlElement("walletUpdateMessage")]
        public WalletUpdateMessage WalletUpdateMessage;


    }
}
