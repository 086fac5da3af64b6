/*
 * Shows the top-league scoreboard. The description text receives the entry count, and the list
 * content is synced to the entries with one top-list row each, numbered from 1.
 */
using System.Collections.Generic;
using BattleMechs.Client.Api.V1.Leagues;
using Game;
using Game.Core;
using Game.Localization;
using Game.Mission;
using UnityEngine;
using UnityEngine.UI;
using View.Leagues.Rewards.Personal;

namespace GameUI
{
	public class LeagueTopPanel : MonoBehaviour
	{
		[SerializeField] private RectTransform _topContent;
		[SerializeField] private Text _topLeagueDescription;

		private const string TopListElementPrefabPath = "UI/ListElements/League/LeagueTopListElement";


		private const string LegendLeagueTag = "league/inset_legend_league_text";

		public void Setup(DivisionScoreboard scores)
		{
			// A null scoreboard becomes an empty list, so the description shows 0 and FillList
			// destroys every row, because all sibling indices are at or beyond 0. FillList's null
			// branch is therefore not reached from Setup.
			var scoreboard = scores.Scoreboard ?? new List<ScoreboardEntry>();
			_topLeagueDescription.text = Localization.GetFormattedText( LegendLeagueTag, scoreboard.Count );

			FillList(scoreboard, _topContent, TopListElementPrefabPath);
		}

		private void FillList(List<ScoreboardEntry> scores, RectTransform rect, string prefabPath)
		{
			var position = 1;

			if (scores == null)
			{
				foreach (RectTransform child in rect)
				{
					Destroy(child.gameObject);
				}
				return;
			}

			foreach (RectTransform child in rect)
			{
				if (child.GetSiblingIndex() >= scores.Count)
				{
					Destroy(child.gameObject);
				}
			}

			for (var i = 0; i < scores.Count; i++)
			{
				LeagueBaseListElement el = null;
				if (i < rect.childCount)
				{
					el = rect.GetChild(i).GetComponent<LeagueBaseListElement>();
				}
				else
				{
					var go = UIUtils.InstantinateElement(prefabPath);
					if (go != null)
					{
						go.transform.SetParent(rect, false);
						el = go.GetComponent<LeagueBaseListElement>();
					}
				}

				if (el != null)
				{
					el.Setup(position, scores[i]);
					position++;
				}
			}
		}
	}
}
