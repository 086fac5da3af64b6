/*
 * Drives a match currency widget through match state mails and checks whether it is visible after
 * each one. The widget's private masks are written by reflection before its first frame runs. Each
 * mail then goes straight to MailMessenger, and the test reads the widget's state right after
 * every post.
 */
using System.Reflection;
using Game.Mail;
using UI.Battle.BattleCurrency;
using UI.Battle.Resurrection;
using UnityEngine;
using Xunit;

namespace Tests.Hud
{
	/// <summary>
	/// A battle currency widget shows itself only while the match state mail is inside its masks,
	/// and hides on a state with no flags.
	/// </summary>
	public class MatchCurrencyHudTests
	{
		/// <summary>
		/// Writes a private instance field declared on MatchCurrencyStateDependentHudProvider. A
		/// misspelled name makes GetField return null, and the SetValue call then throws.
		/// </summary>
		private static void Set(object target, string field, object value)
		{
			typeof(MatchCurrencyStateDependentHudProvider).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
		}

		private static void Post(SpawnPanelStatusForCurrency panel, MatchAndActorStatusForCurrency actor)
		{
			// The two trailing zeros are the same in every post. Only the panel and actor states
			// vary.
			MailMessenger.AddMessageToInbox(new MatchCurrencyStateChangedMailMessage(panel, actor, 0, 0));
		}

		[Fact]
		public void WidgetIsShownOnlyWhileTheStateIsInsideItsMasks()
		{
			EngineLoop.Reset();
			Tests.Core.GameApp.Running();
			var widget = new GameObject("tokens").AddComponent<MatchCurrencyStateDependentHudProvider>();
			Set(widget, "_panelState", SpawnPanelStatusForCurrency.SpawnPanelShown);
			Set(widget, "_actorState", MatchAndActorStatusForCurrency.ActorIsAlive | MatchAndActorStatusForCurrency.ActorIsDead);
			// The frame runs after the masks are written, so whatever the component does on its
			// first frame already sees them.
			EngineLoop.RunFrame();

			Post(SpawnPanelStatusForCurrency.SpawnPanelShown, MatchAndActorStatusForCurrency.ActorIsDead);
			Assert.True(widget.gameObject.activeSelf);

			// Dead is inside the actor mask but Hidden is outside the panel mask. One failing half
			// is enough to hide the widget.
			Post(SpawnPanelStatusForCurrency.SpawnPanelHidden, MatchAndActorStatusForCurrency.ActorIsDead);
			Assert.False(widget.gameObject.activeSelf);

			Post(SpawnPanelStatusForCurrency.SpawnPanelShown, MatchAndActorStatusForCurrency.ActorIsAlive);
			Assert.True(widget.gameObject.activeSelf);

			// None on both sides matches neither mask, which covers the case of a state with no
			// flags.
			Post(SpawnPanelStatusForCurrency.None, MatchAndActorStatusForCurrency.None);
			Assert.False(widget.gameObject.activeSelf);
		}
	}
}
