/*
 * Shows the qualification view of a clan league: the battles left until the division changes, and
 * optionally the division held in the previous season. Both Setup overloads return early on null
 * input. The action overload never shows a former league, while the position overload shows one
 * only when a previous-season division exists.
 */
using BattleMechs.Client.Api.V1.Leagues;
using GameUI;
using Solvovel.App.Components.Links.Common;
using Solvovel.App.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace UI_2._0.Specials.Clan.ClanLeagues
{
	public class ClanLeagueQualificationState : MonoBehaviour
	{
		[SerializeField]
		private Text _battlesToGo;

		[SerializeField]
		private LeagueIcon _leagueIcon;
		[SerializeField]
		private Text _leagueNameText;
		[SerializeField]
		private GameObject _formerLeaguePanel;

		private void Awake()
		{
		}

		public void Setup(ChangeDivisionAction changeDivisionAction)
		{
			if (changeDivisionAction == null)
				return;

			_battlesToGo.TrySetText(changeDivisionAction.GamesToChange.ToString());
			SetupFormerLeague(null);
		}

		public void Setup(ClanLeaguePosition leaguePosition)
		{
			if (leaguePosition == null)
				return;

			// ChangeDivision is read without a null check, so the position must carry a
			// change-division action.
			_battlesToGo.TrySetText(leaguePosition.ChangeDivision.GamesToChange.ToString());
			SetupFormerLeague(leaguePosition.PreviousSeasonDivision);
		}

		private void SetupFormerLeague(DivisionInfo prevDivision)
		{
			if (prevDivision != null)
			{
				_leagueIcon.TrySetDivision(prevDivision);
				_leagueNameText.TrySetText(LeagueLocUtils.GetDivisionNameShort(prevDivision, LeagueManager.LeagueType.Clan));
				_leagueNameText.color = _leagueIcon.GetIconCollection().GetColor(prevDivision.League);
			}
			// Panel, icon and name are toggled on the same null test, so a missing previous
			// division hides all three.
			_formerLeaguePanel.TrySetActive(prevDivision != null);
			_leagueIcon.TrySetActive(prevDivision != null);
			_leagueNameText.TrySetActive(prevDivision != null);
		}
	}
}
