/*
 * The badge request is a GarageRequestMessage that only adds its own XML type name. The badge
 * response carries the quest and clan badge numbers and the last quest change time.
 */
using System;
using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Message {
	[XmlTypeAttribute(TypeName = "badgeRequestMessage")]
	[Serializable]
	public class BadgeRequestMessage : GarageRequestMessage {
		public BadgeRequestMessage() { }

		public BadgeRequestMessage(long questLastModificationViewed) : base(questLastModificationViewed) {
		}
	}

	/// <summary>
	/// ProtoInclude tag 100 makes a GarageMessage decode as that subtype; the tag must stay fixed
	/// for data already encoded.
	/// </summary>
	[XmlTypeAttribute(TypeName = "badgeResponseMessage")]
	[Serializable]
	[ProtoContract]
	[ProtoInclude(100, typeof(GarageMessage))]
	public class BadgeResponseMessage : AbstractMessage {
		/// <summary>
		/// protobuf-net puts a subtype's members in their own nested message, so tags 1 to 3 here
		/// do not clash with AbstractMessage's tags 1 and 2.
		/// </summary>
		[ProtoMember(1)]
		public int questBadge;
		[ProtoMember(2)]
		public long lastQuestModificationTime;
		[ProtoMember(3)]
		public int clanBadge;
	}
}
