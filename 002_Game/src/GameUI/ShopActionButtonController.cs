using System.Collections.Generic;
using Solvovel.App.Components.Links.Common;
using Solvovel.App.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
	/// <summary>
	/// A shop button in one of its states: simple (a caption), locked (the reason), price (a
	/// caption with the price and its currency icon) or timer (the skip price while the time left
	/// counts down). The price icon shows the currency's id through ChangeIconById.
	/// </summary>
	public class ShopActionButtonController : MonoBehaviour
	{
		[SerializeField] private Button _baseButton;
		[SerializeField] private GameObject _simpleStateGroup;
		[SerializeField] private Text _simpleText;
		[SerializeField] private GameObject _lockedStateGroup;
		[SerializeField] private Text _lockedText;
		[SerializeField] private GameObject _complexStateGroup;
		[SerializeField] private Text _complexText;
		[SerializeField] private Text _priceText;
		[SerializeField] private GameObject _priceIcon;
		[SerializeField] private GameObject _timerGroup;
		[SerializeField] private Text _timerText;
		[SerializeField] private Image _baseIcon;

		private bool _timerRunning;
		private float _timerEnd;

		public Button BaseButton
		{
			get { return _baseButton; }
		}

		/// <summary>
		/// The price (and timer) part of the button.
		/// </summary>
		public GameObject ComplexStateGroup
		{
			get { return _complexStateGroup; }
		}

		/// <summary>
		/// Without text the caption stays as it was.
		/// </summary>
		public void SetToSimpleState(string text = null)
		{
			ShowGroup(_simpleStateGroup);
			if (text != null)
			{
				_simpleText.TrySetText(text);
			}
			SetInteractable(true);
		}

		/// <summary>
		/// The simple state, usable or not.
		/// </summary>
		public void SetToSimpleLocked(bool interactable)
		{
			ShowGroup(_simpleStateGroup);
			SetInteractable(interactable);
		}

		/// <summary>
		/// Not usable; the text tells why, e.g. the level needed.
		/// </summary>
		public void SetToLockedState(string text)
		{
			ShowGroup(_lockedStateGroup);
			_lockedText.TrySetText(text);
			SetInteractable(false);
		}

		/// <summary>
		/// The button's own icon, e.g. the promotion's.
		/// </summary>
		public void SetBaseIcon(Sprite icon)
		{
			if (_baseIcon != null)
			{
				_baseIcon.sprite = icon;
			}
		}

		public void SetToPriceState(string text, int price, Price.CurrencyType currency)
		{
			ShowGroup(_complexStateGroup);
			_timerGroup.TrySetActive(false);
			_complexText.TrySetText(text);
			ShowPrice(price, currency);
			SetInteractable(true);
		}

		/// <summary>
		/// Shows the price's first currency; a price without amounts shows a zero soft price.
		/// </summary>
		public void SetToPriceState(string text, Price price)
		{
			var amount = new KeyValuePair<Price.CurrencyType, long>(Price.CurrencyType.SOFT, 0);
			foreach (var money in price.Money)
			{
				amount = money;
				break;
			}
			SetToPriceState(text, (int) amount.Value, amount.Key);
		}

		/// <summary>
		/// The skip price with the seconds left, counted down each frame until they run out.
		/// </summary>
		public void SetToTimerState(int skipPrice, Price.CurrencyType currency, float restSeconds)
		{
			SetToPriceState(string.Empty, skipPrice, currency);
			_timerGroup.TrySetActive(true);
			_timerRunning = true;
			_timerEnd = Time.realtimeSinceStartup + restSeconds;
			ShowTimeLeft();
		}

		private void Update()
		{
			if (_timerRunning)
			{
				ShowTimeLeft();
			}
		}

		private void ShowTimeLeft()
		{
			var seconds = Mathf.Max(0f, _timerEnd - Time.realtimeSinceStartup);
			_timerText.TrySetText(UIUtils.GetStringForSeconds(Mathf.Ceil(seconds)));
			_timerRunning = seconds > 0f;
		}

		private void ShowPrice(int price, Price.CurrencyType currency)
		{
			_priceText.TrySetText(UIUtils.GetFormattedStringForMoney(price));
			ChangeIconById.Change(currency.TypeId, _priceIcon);
		}

		/// <summary>
		/// Shows one state group and hides the others; leaving the timer state stops the timer.
		/// </summary>
		private void ShowGroup(GameObject group)
		{
			_timerRunning = false;
			_simpleStateGroup.TrySetActive(group == _simpleStateGroup);
			_lockedStateGroup.TrySetActive(group == _lockedStateGroup);
			_complexStateGroup.TrySetActive(group == _complexStateGroup);
		}

		private void SetInteractable(bool interactable)
		{
			if (_baseButton != null)
			{
				_baseButton.interactable = interactable;
			}
		}
	}
}
