/*
 * Battle event holding only a base id, carried under BattleEvent's include tag 108.
 */
using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Message.Battle.Event
{
    [ProtoContract]
    [XmlType("flagStolenEvent")]
    public class FlagStolenEvent : BattleEvent
    {
        [ProtoMember(1)]
        public string baseId;
    }
}
