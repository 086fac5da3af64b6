using BattleMechs.Client.Message.Battle;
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

		[SerializeField]
		private Text _divisionText;

		public static LeagueRewardPopup Create(LeagueResultMessage leagueResult)
		{
			var popup = UIUtils.InstantinateElement(PrefabPath).GetComponent<LeagueRewardPopup>();
			popup._divisionText.text = LeagueLocUtils.GetDivisionName(leagueResult.Transition.To.Division, LeagueManager.LeagueType.Personal);
			return popup;
		}
	}
}
