using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Message
{
    /// <summary>
    /// Named in ProtoSerializer's type table only; no caller fills or reads it.
    /// </summary>
    [ProtoContract]
    [XmlType("registerTransactionMessage")]
    public class RegisterTransactionMessage
    {
    }
}
