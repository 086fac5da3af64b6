using BattleMechs.Client.Message.Battle;
using Game.Localization;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
	/// <summary>
	/// Tells the player of the league division the battle took them to.
	/// </summary>
	public class LeagueRewardPopup : Window
	{
		private const string PrefabPath = "UI/Popups/LeagueRewardPopup";
		private const string DivisionTag = "league/division_{0}";

		[SerializeField]
		private Text _divisionText;

		public static LeagueRewardPopup Create(LeagueResultMessage leagueResult)
		{
			var popup = UIUtils.InstantinateElement(PrefabPath).GetComponent<LeagueRewardPopup>();
			popup._divisionText.text = Localization.GetText(string.Format(DivisionTag, leagueResult.Transition.To.Division), false);
			return popup;
		}
	}
}
