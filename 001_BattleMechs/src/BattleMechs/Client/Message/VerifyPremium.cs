/*
 * Sends a transaction receipt as protobuf field 1, with an id passed to BeanWithId.
 */
using System;
using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Message
{
    [ProtoContract]
    [XmlType("verifyPremium")]
    [XmlRoot("verifyPremium")]
    public class VerifyPremium : BeanWithId
    {
        [ProtoMember(1)]
        public string transactionReceipt;

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to create instances while
        /// reading.
        /// </summary>
        public VerifyPremium() { }

        /// <summary>
        /// The battleId argument becomes the id held by BeanWithId.
        /// </summary>
        public VerifyPremium(string transactReceipt, String battleId) : base(battleId)
        {
            this.transactionReceipt = transactReceipt;
        }
    }
}
