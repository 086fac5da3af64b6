/*
 * Battle event holding only a base id, carried under BattleEvent's include tag 105.
 */
using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Message.Battle.Event
{
    [ProtoContract]
    [XmlType("flagInstalledEvent")]
    public class FlagInstalledEvent : BattleEvent
    {
        [ProtoMember(1)]
        public string baseId;
    }
}
