/*
 * Shows a module's activation price in two currencies, a charge price and a gold (hard currency)
 * price. Each label is tinted white when the wallet holds enough of that currency and red when it
 * does not. The Set methods store a price and draw it. The Update methods redraw the stored price
 * against the current wallet, so they do nothing until the matching Set call has stored a price
 * with a currency type.
 */
using Game;
using Game.Core;

using Solvovel.App.Components.Links;
using Solvovel.App.Components.Links.Common;
using Solvovel.App.Utils.Extensions;
using PS.Common.Extensions;

using UnityEngine;
using UnityEngine.UI;

namespace MVCS.View.EquipmentStrip
{
public class ActivationPriceWidget : LinkNode
{
	private CurrencyCount _charge;
	private CurrencyCount _gold;

	private Text PriceInCharge { get { return this.GetComponent<Text>("#priceInCharge"); } }
	private Text PriceInGold { get { return this.GetComponent<Text>("#activateGold#priceInGold"); } }
	private GameObject PriceInGoldBlock { get { return GetGameObject("#activateGold"); } }

	public void SetChargePrice (CurrencyCount charge)
	{
		_charge = charge;
		SetPrice(_charge, PriceInCharge);
	}

	public void SetHcPrice (CurrencyCount hc)
	{
		if (!Player.ModulesActivateForHardEnabled)
		{
			// With gold activation switched off, the gold block is hidden and the price is not
			// stored, so UpdateGoldLabel returns early on the same flag.
			PriceInGoldBlock.TrySetActive(false);
			return;
		}
		_gold = hc;
		SetPrice(_gold, PriceInGold);
	}

	public void UpdateGoldLabel()
	{
		// Skips the redraw until SetHcPrice has stored a price whose currency type has an id.
		if (!Player.ModulesActivateForHardEnabled || _gold.CurrencyType.TypeId.IsNullOrEmpty())
		{
			return;
		}
		SetPrice(_gold, PriceInGold);
	}

	public void UpdateChargeLabel()
	{
		if (_charge.CurrencyType.TypeId.IsNullOrEmpty())
		{
			return;
		}
		SetPrice(_charge, PriceInCharge);
	}

	private void SetPrice (CurrencyCount price, Text label)
	{
		// Example: wallet holds 40 and the price is 50, so isEnough is false and the label turns
		// red.
		var isEnough = MenuContext.Wallet.GetCurrencyCount(price.CurrencyType) >= price.Count;
		
		label.TrySetText(UIUtils.GetFormattedStringForMoney(price.Count));
		label.TrySetColor(isEnough ? Color.white : Color.red);
	}
}
}
