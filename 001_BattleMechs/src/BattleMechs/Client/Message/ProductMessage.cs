/*
 * One store product, under protobuf tags 1–13: SKU, texts, image URL, numeric price, localized
 * prices, product type, amount and a server-disabled flag. Three old price fields are still part
 * of the contract.
 */
using MessagePack;
using ProtoBuf;
using System.Xml.Serialization;
using BattleMechs.Client.Message.Offer.Reward;
using System;
namespace BattleMechs.Client.Message
{
	[MessagePackObject(true)]
	[ProtoContract]
	[XmlType("productMessage")]
	public class ProductMessage
	{
		[ProtoMember(1)]
		public string sku;
		
		[ProtoMember(2)]
		public string title;
		
		[ProtoMember(3)]
		public string pluralTitle;
		
		[ProtoMember(4)]
		public string description;
		
		[ProtoMember(5)]
		public string imageUrl;
		
		/// <summary>
		/// Obsolete only raises compiler warnings. usdPrice, curr and priceText still serialize
		/// under protobuf tags 6–8.
		/// </summary>
		[System.Obsolete("Do not use this field, it will be removed in future releases")]
		[ProtoMember(6)]
		public string usdPrice;
		
		[System.Obsolete("Do not use this field, it will be removed in future releases")]
		[ProtoMember(7)]
		public string curr;
		
		[System.Obsolete("Do not use this field, it will be removed in future releases")]
		[ProtoMember(8)]
		public string priceText;
		
		/// <summary>
		/// Numeric price held as a double, unlike the string prices in localizedPrices.
		/// </summary>
		[ProtoMember(9)]
		public double price;
		
		[ProtoMember(10), XmlElement]
		public Collection<PriceInfoMessage> localizedPrices;
		
		[ProtoMember(11)]
		public string productType;
		
		[ProtoMember(12)]
		public int amount;
		
		[ProtoMember(13)]
		public bool disabledByServer;
	}
}
