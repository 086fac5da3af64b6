/*
 * Root message subscriptionListMessage holding subscriptions as repeated XML elements and as
 * protobuf tag 1.
 */
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using ProtoBuf;


namespace BattleMechs.Client.Message
{
	[ProtoContract]
    [XmlRoot("subscriptionListMessage")]
	public class SubscriptionListMessage {

		[ProtoMember(1)]
		[XmlElement]
		public Collection<SubscriptionMessage> subscriptions;
	}
}
