/*
 * Popup that offers hard-currency bank products bought on behalf of a clanmate. Create
 * instantiates the prefab and stores the clanmate id and source. OnShow refills the bank panel
 * with one element per product found for the configured SKUs. Clicking an element starts a
 * purchase whose payload carries that clanmate id and source.
 */
using System.Collections.Generic;
using BattleMechs.Client;
using UnityEngine;
using Game.Core;
using Game.Localization;
using BattleMechs.Client.Message;
using BattleMechs.Client.Api.V1.Account;
using MoneyController = Game.MoneyController;
using PurchasePayload = Game.PurchasePayload;

namespace GameUI
{
	public class FestivalClanmateCurrencyPopup : Window
	{
		private const string ImagePath = "UI/Icons/Bank/gold";

		private const string ClanPremiumDurationTag = "clan/premium_duration_{0}";

		private const string PrefabPath = "UI/Popups/FestivalClanmateCurrencyPopup";
		
		[SerializeField]
		private BaseInfoPanel bankInfoPanel;

		[SerializeField]
		private List<string> _productsSku; 

		private string _clanmateId;

		private string _source;

		/// <summary>
		/// Both lists are indexed by product position and hold three entries each, so a fourth
		/// product would index past their end.
		/// </summary>
		private readonly List<int> _currencyImageIndexes = new List<int> { 1, 3, 5 }; 
		private readonly List<int> _premiumLocalizationIndexes = new List<int> { 1, 2, 5 };

		public FestivalClanmateCurrencyPopup()
		{
		}

		public static FestivalClanmateCurrencyPopup Create(string clanmateId, string source)
		{
			FestivalClanmateCurrencyPopup popup = UIUtils.InstantinateElement(PrefabPath).GetComponent<FestivalClanmateCurrencyPopup>();
			popup._clanmateId = clanmateId;
			popup._source = source;
			return popup;
		}

		public override void OnShow()
		{
			bankInfoPanel.Clear();

			List<MoneyController.Product> products = MoneyController.GetProductsBySku(_productsSku);
			for (int index = 0; index < products.Count; index++)
			{
				// For the first product the icon path becomes "UI/Icons/Bank/gold1" and the label
				// key "clan/premium_duration_1". The third product gives gold5 and
				// premium_duration_5.
				AddElement(index, UIUtils.GetFormatedStringForBigValues(products[index].Amount), true, ImagePath + _currencyImageIndexes[index], products[index].LocalizedPrice, products[index].Sku);
			}
		}

		private void AddElement(int index, string valueTxt, bool isHC, string valueIconPath, string priceTxt, string sku)
		{
			BankInfoElement element = (BankInfoElement)bankInfoPanel.AddElement();
			element.name += valueTxt;
			string text = string.Format(ClanPremiumDurationTag, _premiumLocalizationIndexes[index]);
			element.SetText(Localization.GetText(text, false));
			element.SetValues(sku, valueTxt, isHC, valueIconPath, priceTxt);
			element.onElementClicked += OnBankElementClicked;
		}

		/// <summary>
		/// The element hands back its SKU, which is resolved to a product again before the
		/// purchase.
		/// </summary>
		protected void OnBankElementClicked(string sku, BankInfoElement element)
		{
			ApplicationContext.MoneyController.PurchaseProduct(MoneyController.ProductBySku(sku), new PurchasePayload(_clanmateId, _source));
		}
	}
}
