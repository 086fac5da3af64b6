/*
 * Battle event with no fields, under include tag 111. XmlRoot also lets it stand as a document
 * root.
 */
using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Message.Battle.Event
{
    [ProtoContract]
    [XmlRoot("reconnectEvent")]
    [XmlType("reconnectEvent")]
    public class ReconnectEvent : BattleEvent
    {
    }
}
