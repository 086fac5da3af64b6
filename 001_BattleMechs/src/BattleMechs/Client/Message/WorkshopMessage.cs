/*
 * The full workshop state in one message: level and experience, wallet, components and their
 * statuses, production and conversion slots, level-up result, last orders, video ad state and
 * constants. Each list appears in XML as repeated elements, and the MessagePack keys are the C#
 * member names.
 */
using MessagePack;
using System.Xml.Serialization;
using BattleMechs.Client.Message.Workshop;
using System.Collections.Generic;
namespace BattleMechs.Client.Message
{
	[MessagePackObject(true)]
	[XmlType("workshopMessage")]
	public class WorkshopMessage : AbstractMessage
	{
		[XmlElement("workshopLevel")]
		public int WorkshopLevel;
		
		/// <summary>
		/// WorkshopExperience and WorkshopLevelUpExperience are both int.
		/// </summary>
		[XmlElement("workshopExperience")]
		public int WorkshopExperience;
		
		[XmlElement("workshopLevelUpExperience")]
		public int WorkshopLevelUpExperience;
		
		/// <summary>
		/// The same PlayerWalletState type that maps to the XML type playerWalletStateMessage,
		/// written here under the playerWalletState element.
		/// </summary>
		[XmlElement("playerWalletState")]
		public BattleMechs.Client.Message.Player.PlayerWalletState PlayerWalletState;
		
			
		[XmlElement("components")]
		public System.Collections.Generic.List<BattleMechs.Client.Message.Workshop.WorkshopComponentMessage> Components;
		
			
		[XmlElement("componentStatus")]
		public System.Collections.Generic.List<BattleMechs.Client.Message.Workshop.WorkshopComponentStatusMessage> ComponentStatus;
		
			
		[XmlElement("slots")]
		public System.Collections.Generic.List<BattleMechs.Client.Message.Workshop.WorkshopSlotStatusMessage> Slots;
		
			
		/// <summary>
		/// Reuses WorkshopSlotStatusMessage, the same type as Slots, under its own XML name.
		/// </summary>
		[XmlElement("conversionSlots")]
		public System.Collections.Generic.List<BattleMechs.Client.Message.Workshop.WorkshopSlotStatusMessage> ConversionSlots;
		
		/// <summary>
		/// Holds a level-up result: rewards and component item ids.
		/// </summary>
		[XmlElement("levelUpMessage")]
		public WorkshopLevelUpMessage LevelUpMessage;
		
			
		[XmlElement("lastOrders")]
		public System.Collections.Generic.List<BattleMechs.Client.Message.Workshop.WorkshopLastOrderMessage> LastOrders;
		[XmlElement(ElementName="videoAd")]
		public VideoAdStateMessage VideoAd;
		/// <summary>
		/// Holds the workshop tuning values described in WorkshopConstants.
		/// </summary>
		[XmlElement(ElementName="constants")]
		public WorkshopConstants Constants;
	}
}
