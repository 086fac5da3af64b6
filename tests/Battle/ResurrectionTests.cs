/*
 * Each test restarts MatchContext so the ResurrectionService starts fresh and disabled, and
 * Dispose ends the context. Enable turns on resurrection for tokens with a given token balance and
 * a price list in which item inv-7, the _mech's itemId, costs 3. Notification builds a
 * ResurrectionNotificationPanel whose private texts, animator and icon are set by reflection, and
 * runs a frame so its startup runs. TryResurrect then spends the price, and the panel shows the
 * cost and the mech's level, or nothing changes when tokens are short.
 */
using System.Collections.Generic;
using System.Reflection;
using BattleMechs.Client.Message;
using Game.Core;
using UI.Battle.BattleCurrency;
using UI.Battle.Resurrection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.Battle
{
	/// <summary>
	/// Resurrection for match currency (MatchContext.ResurrectionService): a destroyed mech comes
	/// back for its price in tokens and the HUD's notification shows it; without enough tokens the
	/// mech waits and nothing is spent; the notification stays hidden until the match enables
	/// resurrection.
	/// </summary>
	public class ResurrectionTests : System.IDisposable
	{
		/// <summary>
		/// itemId inv-7 links the mech to the price list entry in Enable, and displayLevel 7 is the
		/// level the panel shows.
		/// </summary>
		private readonly MechDataWrapper _mech = new MechDataWrapper(new MechMessage { id = "Mech_1", itemId = "inv-7", displayLevel = 7, rank = 2 });
		private Text _currency;
		private Text _level;

		public ResurrectionTests()
		{
			EngineLoop.Reset();
			var app = Tests.Core.GameApp.Running();
			app.EndContext("MatchContext");
			app.BeginContext("MatchContext");
		}

		public void Dispose()
		{
			App.Instance.EndContext("MatchContext");
		}

		private static void Set(object target, string field, object value)
		{
			// Fields are always looked up on ResurrectionNotificationPanel itself, not on the
			// target's runtime type.
			typeof(ResurrectionNotificationPanel).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
		}

		private ResurrectionNotificationPanel Notification()
		{
			var root = new GameObject("ResurrectionNotification");
			var panel = root.AddComponent<ResurrectionNotificationPanel>();
			Set(panel, "_level", _level = new GameObject("Level").AddComponent<Text>());
			Set(panel, "_name", new GameObject("Name").AddComponent<Text>());
			Set(panel, "_currency", _currency = new GameObject("Currency").AddComponent<Text>());
			Set(panel, "_animator", root.AddComponent<Animator>());
			Set(panel, "_currencyIcon", new GameObject("Icon").AddComponent<Image>());
			EngineLoop.RunFrame();
			return panel;
		}

		private static void Enable(long tokens)
		{
			MatchContext.ResurrectionService.Enable(ResurrectionServiceState.Enabled | ResurrectionServiceState.CanResurrectForTokens,
				tokens, new Dictionary<string, long> { { "inv-7", 3 } });
		}

		[Fact]
		public void AMechIsResurrectedForItsPriceInTokens()
		{
			Enable(5);
			Notification();

			Assert.True(MatchContext.ResurrectionService.TryResurrect(_mech));

			// 5 tokens minus the price of 3 leaves 2, less than another resurrection costs, so
			// IsLowByTokens is true; the panel shows the spent price as -3.
			Assert.Equal(2, MatchContext.ResurrectionService.GetResurrectionCurrency());
			Assert.Equal("-3", _currency.text);
			Assert.Equal("7", _level.text);
			Assert.True(MatchContext.ResurrectionService.IsLowByTokens());
		}

		[Fact]
		public void WithoutEnoughTokensTheMechWaits()
		{
			Enable(2);
			Notification();
			string shown = _currency.text;

			// 2 tokens against a price of 3 is not enough, so nothing is spent and the panel's
			// text stays as it was.
			Assert.False(MatchContext.ResurrectionService.HaveEnoughTokens("inv-7"));
			Assert.False(MatchContext.ResurrectionService.TryResurrect(_mech));

			Assert.Equal(2, MatchContext.ResurrectionService.GetResurrectionCurrency());
			Assert.Equal(shown, _currency.text);
		}

		[Fact]
		public void TheNotificationWaitsForTheMatchToEnableResurrection()
		{
			var panel = Notification();
			// Until Enable is called the panel's object is inactive.
			Assert.False(panel.gameObject.activeSelf);

			Enable(5);
			Assert.True(panel.gameObject.activeSelf);
			MatchContext.ResurrectionService.TryResurrect(_mech);
			Assert.Equal("-3", _currency.text);
		}
	}
}
