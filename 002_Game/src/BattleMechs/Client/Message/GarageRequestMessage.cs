/*
 * The garage request carries the time of the last quest change the client has seen. GarageReward
 * is a plain set of reward amounts and item strings.
 */
using System;
using System.Xml.Serialization;

namespace BattleMechs.Client.Message {
	[XmlTypeAttribute(TypeName = "garageRequestMessage")]
	[Serializable]
	public class GarageRequestMessage : AbstractMessage {
		public long questLastModificationViewed;

        public GarageRequestMessage() {
		}

		public GarageRequestMessage(long questLastModificationViewed) : this() {
			this.questLastModificationViewed = questLastModificationViewed;
		}
	}

	public class GarageReward
	{
		/// <summary>
		/// Four ints and five strings are declared on two lines; itemLevel is a string here, unlike
		/// the int levels elsewhere.
		/// </summary>
		public int soft,hard,exp,premiumHours;
		public string id, itemType, itemId, itemLevel, title;
	}
}
