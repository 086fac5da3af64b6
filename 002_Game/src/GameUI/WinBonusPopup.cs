using Game.Localization;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
	/// <summary>
	/// Tells of the bonus for winning on consecutive days: the day (zero-based) and its soft reward
	/// (the server's nDayWinSoft).
	/// </summary>
	public class WinBonusPopup : Window
	{
		private const string PrefabPath = "UI/Popups/WinBonusPopup";
		private const string DayTag = "hangar/postcombat/n_day_win_{0}";

		[SerializeField]
		private Text _dayText;

		[SerializeField]
		private Text _rewardText;

		public static WinBonusPopup Create(int day)
		{
			var popup = UIUtils.InstantinateElement(PrefabPath).GetComponent<WinBonusPopup>();
			popup._dayText.text = Localization.GetText(string.Format(DayTag, day + 1), false);
			var rewards = Player.CustomParamsData != null ? Player.CustomParamsData.nDayWinSoft : null;
			popup._rewardText.text = rewards != null && day >= 0 && day < rewards.Count ? UIUtils.GetFormatedStringForBigValues(rewards[day]) : string.Empty;
			return popup;
		}
	}
}
