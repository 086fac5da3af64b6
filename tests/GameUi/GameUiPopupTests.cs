/*
 * Checks three menu pieces that read shared state from MenuContext. The duel error popup picks its
 * localized text from the error code. The premium prompt shows both reward amounts and calls its
 * shown and ok actions before hiding. The support badge follows the status messages posted to the
 * mail inbox. Each test sets the MenuContext members it uses, and Dispose clears them after every
 * test.
 */
using System;
using System.Reflection;
using BattleMechs.Client.Message;
using Game.Core;
using Game.Localization;
using Game.Mail;
using GameUI;
using UI.Utils;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.GameUi
{
	/// <summary>
	/// The duel error popup explains a duel code in the common message popup; the premium prompt shows
	/// both rewards and answers through its bound actions; the support desk badge shows the count of
	/// unread answers the desk reports.
	/// </summary>
	public class GameUiPopupTests : IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so every test starts from a reset engine
		/// loop.
		/// </summary>
		public GameUiPopupTests()
		{
			EngineLoop.Reset();
		}

		public void Dispose()
		{
			MenuContext.HelpshiftService = null;
			MenuContext.CoreGameUI = null;
		}

		private static T Wire<T>(object target, string field, T value)
		{
			target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
			return value;
		}

		[Fact]
		public void DuelErrorShowsTheTextOfItsCodeOrTheDefault()
		{
			Tests.Core.GameResources.Use();
			MenuContext.CoreGameUI = new CoreGameUI();

			var over = DuelErrorPopup.Create(ResponseError.DUEL_IS_OVER);
			var full = DuelErrorPopup.Create(ResponseError.DUEL_TEAM_FULL);

			Assert.Equal(Localization.GetText("duel/dialogs_duelover"), over.InfoText);
			Assert.Equal(Localization.GetText("duel/dialogs_unavailable"), full.InfoText);
		}

		[Fact]
		public void PremiumPromptShowsBothRewardsAndStaysWithItsCreatorWhenAnswered()
		{
			Tests.Core.GameResources.Use();
			MenuContext.CoreGameUI = new CoreGameUI();
			try
			{
				var calls = "";
				// The first action runs when the prompt is shown and the second on the ok button;
				// the third is not expected to run here. 300 and 40 are the amounts the prompt
				// formats into its reward texts.
				var shown = PromtPremPopup.Create(() => calls += "shown;", () => calls += "ok;", () => calls += "no;", 100, 20, 300, 40);

				Assert.True(shown.gameObject.activeSelf);
				Assert.Equal(UIUtils.GetFormatedStringForBigValues(300), shown.premSCText.text);
				Assert.Equal(UIUtils.GetFormatedStringForBigValues(40), shown.premXPText.text);

				shown.OnOkButtonClick();
				EngineLoop.RunFrame();

				Assert.Equal("shown;ok;", calls);
				// Unity's == reports a destroyed object as null, so this checks the popup was only
				// hidden and not destroyed.
				Assert.False(shown == null);
				Assert.False(shown.gameObject.activeSelf);
			}
			finally
			{
				MenuContext.CoreGameUI = null;
			}
		}

		[Fact]
		public void SupportBadgeShowsReportedAnswersAndHidesWhenTheSessionEnds()
		{
			Tests.Core.GameApp.Running();
			MenuContext.HelpshiftService = new HelpshiftService();
			MenuContext.HelpshiftService.Begin();
			try
			{
				var badge = new GameObject("Badge").AddComponent<HelpshiftBadge>();
				var counter = Wire(badge, "_counterText", new GameObject("Counter").AddComponent<Text>());
				Assert.False(badge.gameObject.activeSelf);

				// The answer count arrives as the string 3, which the badge shows as is and the
				// service reports as the number 3.
				MailMessenger.AddMessageToInbox(new HelpshiftStatusMailMessage(HelpshiftStatusMailMessage.HelpshiftStatus.ReceivedAnswer, "3"));
				Assert.True(badge.gameObject.activeSelf);
				Assert.Equal("3", counter.text);
				Assert.Equal(3, MenuContext.HelpshiftService.GetNotificationCount(false));

				MailMessenger.AddMessageToInbox(new HelpshiftStatusMailMessage(HelpshiftStatusMailMessage.HelpshiftStatus.SessionEnded, null));
				Assert.False(badge.gameObject.activeSelf);
				// Destroy takes effect at the end of the frame, so one frame runs before the
				// service is ended.
				UnityEngine.Object.Destroy(badge.gameObject);
				EngineLoop.RunFrame();
			}
			finally
			{
				MenuContext.HelpshiftService.End();
			}
		}
	}
}
