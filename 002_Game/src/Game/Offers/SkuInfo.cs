/*
 * Data holder that pairs a product's display price text with its numeric price.
 */
using BattleMechs.Client.Api.V1.Items;
using BattleMechs.Client.Api.V1.Shop;
using Game.Mail;
using Game.Storage;
using UnityEngine;
using BattleMechs.Client.Api.V1.Offers;

namespace Game.Offers
{
	public class SkuInfo
	{
		public string LocalizedPrice;
		public float Price;
	}
}
