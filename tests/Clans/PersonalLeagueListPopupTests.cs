using System.Collections.Generic;
using System.Linq;
using BattleMechs.Client.Api.V1.Leagues;
using GameUI;
using Tests.Core;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.Clans
{
	/// <summary>
	/// The personal league list (the shipped popup the league tab's question button opens) lists the
	/// divisions and marks the player's own.
	/// </summary>
	public class PersonalLeagueListPopupTests
	{
		[Fact]
		public void ListMarksThePlayersDivision()
		{
			EngineLoop.Reset();
			GameResources.Use();
			var bronze = new DivisionInfo { League = "BRONZE", Number = 1 };
			var silver = new DivisionInfo { League = "SILVER", Number = 1 };
			var me = new ScoreboardEntry { Scores = 150, Division = new DivisionInfo { League = "SILVER", Number = 1 } };

			PersonalLeagueListPopup popup = PersonalLeagueListPopup.Create(new List<DivisionInfo> { bronze, silver }, me);

			var rows = popup.transform.Find("List").Cast<Transform>().Where(row => row.gameObject.activeSelf).ToList();
			Assert.Equal(2, rows.Count);
			Assert.Equal(new[] { false, true }, rows.Select(row => row.Find("Current").gameObject.activeSelf));
			Assert.Equal(LeagueLocUtils.GetDivisionName(silver, LeagueManager.LeagueType.Personal), rows[1].GetComponentInChildren<Text>().text);
		}
	}
}
