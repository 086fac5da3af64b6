using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Message.Battle
{
    /// <summary>
    /// Named in ProtoSerializer's type table only; no caller fills or reads it (score lines are
    /// read as ScoreLineMessage).
    /// </summary>
    [ProtoContract]
    [XmlType("scoreLine")]
    public class ScoreLine
    {
    }
}
