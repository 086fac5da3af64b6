using System.Xml.Serialization;
using MessagePack;
using ProtoBuf;

namespace BattleMechs.Client.Message.Battle
{
    /// <summary>
    /// The log of a finished battle that the client submits; id is the battle's id.
    /// </summary>
    [ProtoContract]
    [XmlType("battleLog")]
    [MessagePackObject(true)]
    public class BattleLog : BeanWithId
    {
    }
}
