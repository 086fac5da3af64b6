using System.Xml.Serialization;
using MessagePack;
using ProtoBuf;

namespace BattleMechs.Client.Message
{
    /// <summary>
    /// The garage's "types" block. No caller reads its contents, so it holds none; readers skip
    /// what the server puts in it.
    /// </summary>
    [ProtoContract]
    [XmlType("allTypesMessage")]
    [MessagePackObject(true)]
    public class AllTypesMessage
    {
    }
}
