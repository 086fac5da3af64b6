using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Message
{
    /// <summary>
    /// The reply of proposal/active and proposal/all. No caller reads its contents, so it holds
    /// none; readers skip what the server puts in it.
    /// </summary>
    [ProtoContract]
    [XmlType("allProposalsMessage")]
    public class AllProposalsMessage
    {
    }
}
