using System.Collections.Generic;
using BattleMechs.Client.Api.V1.Leagues;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
	/// <summary>
	/// The personal leagues' divisions, a copy of the row prototype each with the division's icon
	/// and name; the player's own division's row shows its "Current" mark.
	/// </summary>
	public class PersonalLeagueListPopup : Window
	{
		private const string PrefabPath = "UI/Popups/PersonalLeagueListPopup";
		private const string CurrentMark = "Current";

		[SerializeField]
		private LeagueIcon _rowProto;

		public static PersonalLeagueListPopup Create(List<DivisionInfo> divisions, ScoreboardEntry playerEntry)
		{
			var popup = UIUtils.InstantinateElement<PersonalLeagueListPopup>(PrefabPath);
			popup.Fill(divisions, playerEntry != null ? playerEntry.Division : null);
			return popup;
		}

		private void Fill(List<DivisionInfo> divisions, DivisionInfo current)
		{
			foreach (DivisionInfo division in divisions)
			{
				LeagueIcon row = Instantiate(_rowProto, _rowProto.transform.parent);
				row.gameObject.SetActive(true);
				row.TrySetDivision(division);
				row.GetComponentInChildren<Text>().text = LeagueLocUtils.GetDivisionName(division, LeagueManager.LeagueType.Personal);
				bool isCurrent = current != null && current.League == division.League && current.Number == division.Number;
				row.transform.Find(CurrentMark).gameObject.SetActive(isCurrent);
			}
		}
	}
}
