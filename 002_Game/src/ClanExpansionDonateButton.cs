/*
 * Drives one donation button through three display states. Loading clears both texts, waiting
 * clears only the price, and Setup fills the experience amount, the price and the currency icon
 * from a pack. A click raises OnDonationRequested with the pack stored by the latest Setup, which
 * is null before any Setup call.
 */
using System;
using BattleMechs.Client.Api.V1.Festival;
using UnityEngine;
using UnityEngine.UI;

public class ClanExpansionDonateButton : MonoBehaviour
{
	[SerializeField] private Text _amountText;
	[SerializeField] private Text _priceText;
	[SerializeField] private Image _currencyIcon;
	[SerializeField] private GameObject _throbber;

	private ClanExpansionPrice _pack;

	public event Action<ClanExpansionPrice> OnDonationRequested;

	public void SetupLoading()
	{
		_amountText.text = string.Empty;
		_priceText.text = string.Empty;
		_currencyIcon.gameObject.SetActive(false);
		_throbber.SetActive(true);
	}

	/// <summary>
	/// Unlike SetupLoading, this leaves the amount text as it was.
	/// </summary>
	public void SetupWaiting()
	{
		_priceText.text = string.Empty;
		_currencyIcon.gameObject.SetActive(false);
		_throbber.SetActive(true);
	}

	public void Setup(ClanExpansionPrice pack)
	{
		gameObject.SetActive(true);

		var currency = Price.CurrencyTypeByString(pack.Currency);
		var amount = pack.Experience;
		var price = pack.Price;

		_throbber.SetActive(false);
		_pack = pack;

		_amountText.text = UIUtils.GetFormattedStringForMoney(amount);
		_priceText.text = UIUtils.GetFormattedStringForMoney(price);
		_currencyIcon.gameObject.SetActive(true);

		// The icon id is the name of the parsed currency enum value.
		ChangeIconById.Change(currency.ToString(), _currencyIcon.gameObject);
	}

	public void OnClicked()
	{
		if (OnDonationRequested != null)
			OnDonationRequested(_pack);
	}
}
