/*
 * Requests a subscription for a number of days, protobuf field 1, with an id passed to BeanWithId.
 */
using System;
using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Message
{
    [ProtoContract]
    [XmlType("subscriptionRequestMessage")]
    [XmlRoot("subscriptionRequestMessage")]
    public class SubscriptionRequestMessage : BeanWithId
    {
        [ProtoMember(1)]
        public int days;

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create instances while
        /// reading.
        /// </summary>
        public SubscriptionRequestMessage() { }

        public SubscriptionRequestMessage(String id, int days) : base(id)
        {
            this.days = days;
        }
    }

}
