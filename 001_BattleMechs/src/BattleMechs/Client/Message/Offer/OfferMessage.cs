/*
 * One offer as sent to the client: id, price, type, style, time window, level range, template,
 * item and content lists, first read time, purchase counts and discount. It has only MessagePack
 * and XML mappings. The XML names are lower camel case, and the MessagePack keys are the C# member
 * names.
 */
using MessagePack;
using System.Xml.Serialization;
using BattleMechs.Client.Message.Offer.Item;
using System.Collections.Generic;
using System;
namespace BattleMechs.Client.Message.Offer
{
	[MessagePackObject(true)]
	[XmlType("offerMessage")]
	public class OfferMessage
	{
		[XmlElement("id")]
		public string Id;
		[XmlElement("price")]
		public BattleMechs.Client.Message.Offer.Price.OfferPriceMessage Price;
		[XmlElement("type")]
		public string Type;
		[XmlElement("styleType")]
		public string StyleType;
		[XmlElement("start")]
		public long Start;
		[XmlElement("end")]
		public long End;
		[XmlElement("duration")]
		public int Duration;
		[XmlElement("requiredLevel")]
		public int RequiredLevel;
		[XmlElement("disabledLevel")]
		public int DisabledLevel;
		
		/// <summary>
		/// XmlElement on the list writes each template number as its own repeated template element.
		/// </summary>
		[XmlElement("template")]
		public List<int> Template;
			
		[XmlElement("items")]
		public System.Collections.Generic.List<BattleMechs.Client.Message.Offer.Item.OfferItemMessage> Items;
			
		[XmlElement("contentItems")]
		public System.Collections.Generic.List<BattleMechs.Client.Message.Gacha.Reward.ContentItemInfo> ContentItems;
		/// <summary>
		/// Nullable, so an offer without a first read time stays null and is not set to zero.
		/// </summary>
		[XmlElement("firstReadTime")]
		public long? FirstReadTime;
		[XmlElement("buyCount")]
		public int BuyCount;
		[XmlElement("maxBuyCount")]
		public int MaxBuyCount;
		[XmlElement("discount")]
		public int Discount;
	}
}
