using System;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
	/// <summary>
	/// A bank row: a product's amount with its currency icon and its price; a click reports the
	/// product's SKU.
	/// </summary>
	public class BankInfoElement : BaseInfoPanelElement
	{
		[SerializeField] private Text _valueText;
		[SerializeField] private Image _valueIcon;
		[SerializeField] private Text _priceText;
		[SerializeField] private GameObject _hardCurrencyMark;

		private string _sku;

		public event Action<string, BankInfoElement> onElementClicked;

		/// <summary>
		/// Shows the amount, its icon (a Resources path) and the price of the product with this SKU.
		/// </summary>
		public void SetValues(string sku, string valueTxt, bool isHC, string valueIconPath, string priceTxt)
		{
			_sku = sku;
			if (_valueText != null)
			{
				_valueText.text = valueTxt;
			}
			if (_valueIcon != null)
			{
				_valueIcon.sprite = Resources.Load<Sprite>(valueIconPath);
			}
			if (_priceText != null)
			{
				_priceText.text = priceTxt;
			}
			if (_hardCurrencyMark != null)
			{
				_hardCurrencyMark.SetActive(isHC);
			}
		}

		public void OnClick()
		{
			if (onElementClicked != null)
			{
				onElementClicked(_sku, this);
			}
		}
	}
}
