/*
 * Garage response that extends the badge response with the full player, time, events, custom
 * params, suggestions, a reward and UI flags. Under protobuf it is decoded through
 * BadgeResponseMessage's ProtoInclude tag 100.
 */
using System;
using System.Xml.Serialization;

using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Event;

namespace BattleMechs.Client.Message
{
	[XmlTypeAttribute(TypeName = "garageMessage")]
	[Serializable]
	public class GarageMessage : BadgeResponseMessage
	{
        public FullPlayer fullPlayer;
		public TimeMessage timeMessage;
		public EventListMessage eventListMessage;
		public CustomParamsMessage customParamsMessage;
		public SuggestionMessage suggestionMessage;
		
		public GarageReward garageReward;
        public bool showRateUs;
        public bool useNewUpgradeUI;

        public AllTypesMessage types;
	}
}
