/*
 * A data group of offer banners that reports its item width from the prefab's RectTransform
 * sizeDelta.
 */
using Game.Offers;
using Solvovel.App.Components.DataGroup;
using UnityEngine;

namespace GameUI.Hangar.LotteryBanners
{
	public class OfferBanerDataGroup :DataGroupWidget<IOffer, OfferBannerRenderer>
	{
		public float ItemWidth => ItemPrefab.GetComponent<RectTransform>().sizeDelta.x;
	}
}
