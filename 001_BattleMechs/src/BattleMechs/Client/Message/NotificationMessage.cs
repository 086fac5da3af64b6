/*
 * A notification that is valid between validFrom and validTo. It also carries a trigger, type,
 * term, linked offer ids and a hidden flag.
 */
using MessagePack;
using ProtoBuf;
using System.Xml.Serialization;
using BattleMechs.Client.Message.Offer;
namespace BattleMechs.Client.Message
{
	[MessagePackObject(true)]
	[ProtoContract]
	[XmlType("notificationMessage")]
	public class NotificationMessage 
	{
		[ProtoMember(1)]
		public long validFrom;
		
		[ProtoMember(2)]
		public long validTo;
		
		[ProtoMember(3)]
		public string trigger;
		
		[ProtoMember(4)]
		public string type;
		
		[ProtoMember(5)]
		public string term;
		
		/// <summary>
		/// XmlElement writes each offer id as its own repeated element.
		/// </summary>
		[ProtoMember(6), XmlElement]
		public Collection<string> offerIds;
		
		[ProtoMember(7)]
		public bool hidden;
	}
}
