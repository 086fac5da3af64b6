using BattleMechs.Client.Message;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
	/// <summary>
	/// Tells what a finished festival's unspent currency was exchanged for: the currency left and
	/// the rewards given for it.
	/// </summary>
	public class FestivalCompensationPopup : Window
	{
		private const string PrefabPath = "UI/Popups/Festival/FestivalCompensationPopup";

		[SerializeField]
		private Text _currencyValue;

		public Collection<RewardItemMessage> Items { get; private set; }

		public long CurrencyValue { get; private set; }

		public string FestivalId { get; private set; }

		/// <summary>
		/// Null when the popup's view isn't there.
		/// </summary>
		public static FestivalCompensationPopup Create(Collection<RewardItemMessage> items, long currencyValue, string festivalId)
		{
			var element = UIUtils.InstantinateElement(PrefabPath);
			var popup = element != null ? element.GetComponent<FestivalCompensationPopup>() : null;
			if (popup == null)
			{
				return null;
			}
			popup.Items = items;
			popup.CurrencyValue = currencyValue;
			popup.FestivalId = festivalId;
			if (popup._currencyValue != null)
			{
				popup._currencyValue.text = UIUtils.GetStringForBigValues(currencyValue);
			}
			return popup;
		}
	}
}
