using System;
using System.Xml.Serialization;

namespace BattleMechs.Client.Message {
	[XmlTypeAttribute(TypeName = "badgeRequestMessage")]
	[Serializable]
	public class BadgeRequestMessage : GarageRequestMessage {
		public BadgeRequestMessage() { }

		public BadgeRequestMessage(long questLastModificationViewed) : base(questLastModificationViewed) {
		}
	}

	/// <summary>
	/// GarageMessage extends this, so garage responses carry these badge fields too.
	/// </summary>
	[XmlTypeAttribute(TypeName = "badgeResponseMessage")]
	[Serializable]
	public class BadgeResponseMessage {
		public int questBadge;
		public long lastQuestModificationTime;
	}
}
