/*
 * One item or currency amount, used across reward, wallet and preview lists, with Type holding a
 * ContentItemType value.
 */
using System;
using System.Xml.Serialization;
  
namespace BattleMechs.Client.Message.Gacha.Reward;
  
	[XmlType("contentItemInfo")]
	[MessagePack.MessagePackObject(true)]
	public class ContentItemInfo
	{
		[XmlElement("type")] public string Type;

		[XmlElement("id")] public string Id;

		[XmlElement("value")] public long Value;

		/// <summary>
		/// Nullable, so a missing minimum can be told apart from zero, which is not possible for
		/// Value.
		/// </summary>
		[XmlElement("minValue")] public long? MinValue;

		[XmlElement("promotionLevel")] public int PromotionLevel;
		
		[XmlElement("hangarSlot")] public int HangarSlot;
	}
