/*
 * Result of a workshop level-up: the rewards as ContentItemInfo entries, and a list of component
 * item id strings.
 */
using MessagePack;
using System.Xml.Serialization;
using BattleMechs.Client.Message.Gacha.Reward;
using System.Collections.Generic;
namespace BattleMechs.Client.Message.Workshop
{
	[MessagePackObject(true)]
	[XmlType("workshopLevelUpMessage")]
	public class WorkshopLevelUpMessage
	{
			
		/// <summary>
		/// Each reward appears as a repeated rewards element in XML.
		/// </summary>
		[XmlElement("rewards")]
		public System.Collections.Generic.List<BattleMechs.Client.Message.Gacha.Reward.ContentItemInfo> Rewards;
			
		[XmlElement("componentItemsIdList")]
		public System.Collections.Generic.List<string> ComponentItemsIdList;
	}
}
