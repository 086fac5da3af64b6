/*
 * One subscription option with days and hard price. XmlType and XmlRoot let it appear either
 * nested or as the root element.
 */
using System.Xml.Serialization;
using ProtoBuf;


namespace BattleMechs.Client.Message
{
	[ProtoContract]
	[XmlType("subscriptionMessage")]
	[XmlRoot("subscriptionMessage")]
	public class SubscriptionMessage {

		[ProtoMember(1)]
		public int days;
        [ProtoMember(2)]
		public int hardPrice;
	}
}
