/*
 * Each test begins a fresh MatchContext on the running app and feeds the player-buff service a
 * message keyed by the local player's session id. It then builds the panel from GameObjects wired
 * by reflection. The tests call Show, read the row texts under the scroll content, and cancel.
 * Dispose ends the context, so the next test begins from an empty one.
 */
using System.Reflection;
using BattleMechs.Client.Message.Buff;
using Game.Core;
using GameUI;
using UnityEngine;
using UnityEngine.UI;
using WWR.UI.Components;
using Xunit;

namespace Tests.Battle
{
	/// <summary>
	/// The battle's active buffs panel: shown, it lists the local player's buffs as the match's
	/// server sent them (a row per buff, its personal and clan shares); cancel hides it.
	/// </summary>
	public class ActiveBuffsTests : System.IDisposable
	{
		public ActiveBuffsTests()
		{
			EngineLoop.Reset();
			var app = Tests.Core.GameApp.Running();
			// Ending before beginning drops any MatchContext a previous test left open, so this
			// test's context starts empty.
			app.EndContext("MatchContext");
			app.BeginContext("MatchContext");
		}

		public void Dispose()
		{
			App.Instance.EndContext("MatchContext");
		}

		/// <summary>
		/// Set finds a non-public instance field on the target's runtime type. A misspelled name
		/// makes GetField return null, and the SetValue call then throws.
		/// </summary>
		private static void Set(object target, string field, object value)
		{
			target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
		}

		/// <summary>
		/// The child's name matters, because the tests later look up row texts with transform.Find
		/// by that name.
		/// </summary>
		private static T Part<T>(GameObject parent, string name) where T : Component
		{
			var part = new GameObject(name);
			part.transform.SetParent(parent.transform);
			return part.AddComponent<T>();
		}

		/// <summary>
		/// The panel as the battle HUD holds it: a scroll content and the row template.
		/// </summary>
		private static ActiveBuffsView Panel(out RectTransform content)
		{
			var root = new GameObject("ActiveBuffs");
			// The root stays inactive while every reference is set, and is activated only at the
			// end. The view's components are therefore enabled only after they are all in place.
			root.SetActive(false);
			var view = root.AddComponent<ActiveBuffsView>();
			content = Part<RectTransform>(root, "Content");
			// The row template hangs under the root, not under content. Content's child count then
			// covers only the rows that Show creates.
			var row = Part<ActiveBuffsListElement>(root, "Row");
			Set(row, "_icon", Part<Image>(row.gameObject, "Icon").gameObject);
			Set(row, "_color", Part<TintSwitcher>(row.gameObject, "Tint"));
			Set(row, "_personalPanel", new GameObject("Personal"));
			Set(row, "_personalPercent", Part<Text>(row.gameObject, "PersonalPercent"));
			Set(row, "_clanPanel", new GameObject("Clan"));
			Set(row, "_clanPercent", Part<Text>(row.gameObject, "ClanPercent"));
			Set(view, "_scrollContent", content);
			Set(view, "_initial", row.gameObject);
			root.SetActive(true);
			return view;
		}

		[Fact]
		public void ShownItListsThePlayersBuffsAndCancelHidesIt()
		{
			// Personal -15 shows as "15%" and Clan 10 as "10%". The rows display the magnitude of
			// each share, as the asserts below check.
			MatchContext.PlayerGameInfoService.Apply(new ClientPlayerBuffInfo
			{
				SessionId = PhotonNetwork.player.ID,
				BuffsList = new[] { new ClientBuffInfo { Personal = -15, Clan = 0 }, new ClientBuffInfo { Personal = 5, Clan = 10 } }
			});
			RectTransform content;
			var view = Panel(out content);
			Assert.False(view.gameObject.activeSelf);

			view.Show();

			// Two buffs give two rows; the template is not counted because it sits outside
			// content.
			Assert.Equal(2, content.childCount);
			var rows = content.GetComponentsInChildren<ActiveBuffsListElement>(true);
			Assert.Equal("15%", rows[0].transform.Find("PersonalPercent").GetComponent<Text>().text);
			Assert.Equal("10%", rows[1].transform.Find("ClanPercent").GetComponent<Text>().text);
			// Show also puts the view at the front of the battle views navigator.
			Assert.Same(view, MatchContext.BattleViewsNavigator.FrontView);

			view.OnCancelButtonClick();
			Assert.False(view.gameObject.activeSelf);
		}

		[Fact]
		public void ShownAgainItListsOnlyThePlayersCurrentBuffs()
		{
			MatchContext.PlayerGameInfoService.Apply(new ClientPlayerBuffInfo
			{
				SessionId = PhotonNetwork.player.ID,
				BuffsList = new[] { new ClientBuffInfo { Personal = 5, Clan = 0 }, new ClientBuffInfo { Personal = 10, Clan = 0 } }
			});
			RectTransform content;
			var view = Panel(out content);
			view.Show();
			view.OnCancelButtonClick();

			// The second message carries one buff in place of the two. After Show, the panel must
			// reflect only this list.
			MatchContext.PlayerGameInfoService.Apply(new ClientPlayerBuffInfo
			{
				SessionId = PhotonNetwork.player.ID,
				BuffsList = new[] { new ClientBuffInfo { Personal = 20, Clan = 0 } }
			});
			view.Show();
			// The frame lets any removal of the earlier rows take effect before the rows are
			// counted.
			EngineLoop.RunFrames(1);

			// Inactive children are included, so a leftover row that was merely hidden would still
			// fail the Single check.
			var rows = content.GetComponentsInChildren<ActiveBuffsListElement>(true);
			Assert.Single(rows);
			Assert.True(rows[0].gameObject.activeSelf);
			Assert.Equal("20%", rows[0].transform.Find("PersonalPercent").GetComponent<Text>().text);
		}
	}
}
