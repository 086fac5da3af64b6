using System.Collections.Generic;
using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Message
{
    /// <summary>
    /// The reply of proposal/active and proposal/all: the proposals (PromoController reads them).
    /// </summary>
    [ProtoContract]
    [XmlType("allProposalsMessage")]
    public class AllProposalsMessage
    {
        [ProtoMember(1)]
        [XmlElement("proposals")]
        public List<ProposalMessage> proposals;
    }
}
