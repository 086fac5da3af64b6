using UnityEngine;
using UnityEngine.UI;

namespace Game.Offers.UI
{
	/// <summary>
	/// An offer's price: the store's price text for real money, or the amount with its currency's
	/// icon for game currency.
	/// </summary>
	public class PriceView : MonoBehaviour
	{
		[SerializeField] private Text _price;
		[SerializeField] private GameObject _softIcon;
		[SerializeField] private GameObject _hardIcon;

		public void SetModel(IOfferPrice price)
		{
			var real = price as Real;
			var ingame = price as InGameCurrency;
			_price.text = real != null
				? (real.Product != null ? real.Product.LocalizedPrice : string.Empty)
				: ingame != null ? UIUtils.GetFormattedStringForMoney(ingame.Amount) : string.Empty;
			SetActive(_softIcon, ingame != null && ingame.Type == "SOFT");
			SetActive(_hardIcon, ingame != null && ingame.Type == "HARD");
		}

		public void Show()
		{
			gameObject.SetActive(true);
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}

		private static void SetActive(GameObject icon, bool active)
		{
			if (icon != null)
			{
				icon.SetActive(active);
			}
		}
	}
}
