/*
 * Checks the gold activation prompt in a single-player match whose server parameters allow it. The
 * parameters are pushed into Player by reflection and cleared in finally, so later tests see none.
 * The panel is built inactive, its private references are wired in, and then it is activated.
 * After that, dispatching the blocked-ability event opens it until the player accepts.
 */
using System.Reflection;
using BattleMechs.Client.Message;
using Game;
using Game.Match;
using UI.Battle.Modules;
using UI.HUDUtils;
using UnityEngine;
using Xunit;

namespace Tests.Hud
{
	/// <summary>
	/// In a match where the server allows modules to be activated for gold, trying a blocked
	/// module opens the prompt; accepting it allows gold activation, after which the prompt no
	/// longer opens.
	/// </summary>
	public class ModuleGoldActivationTests
	{
		/// <summary>
		/// A single-player match that reports DM as its type, giving the test a Match.instance that
		/// reads the server parameters.
		/// </summary>
		private class OfflineMatch : SingleplayerMatch
		{
			public override MatchType matchType
			{
				get { return MatchType.DM; }
			}
		}

		private static void Set(object target, string field, object value)
		{
			target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
		}

		private static void SetCustomParams(CustomParamsMessage message)
		{
			// The static property's setter is not public, so it is fetched with nonPublic set to
			// true and invoked with a null target.
			typeof(Player).GetProperty("serverCustomParamsData").GetSetMethod(true).Invoke(null, new object[] { message });
		}

		[Fact]
		public void AcceptingThePromptAllowsGoldActivation()
		{
			EngineLoop.Reset();
			SetCustomParams(new CustomParamsMessage { ModulesActivateForHardEnabled = true });
			try
			{
				new GameObject("match").AddComponent<OfflineMatch>();
				EngineLoop.RunFrame();
				Assert.True(Match.instance.ModulesActivateForHardEnabled);

				var root = new GameObject("panel");
				// The object stays inactive while its references are written, so nothing on it
				// runs with them unset.
				root.SetActive(false);
				var attempt = ScriptableObject.CreateInstance<PersistentEvent>();
				var panel = root.AddComponent<ModuleGoldActivationPanel>();
				Set(panel, "_animator", root.AddComponent<Animator>());
				Set(panel, "_onAttemptToActivateBlockedAbility", attempt);
				Set(panel, "_closeHintHotkey", new GameObject("close").AddComponent<HotkeyHint>());
				Set(panel, "_acceptHintHotkey", new GameObject("accept").AddComponent<HotkeyHint>());
				root.SetActive(true);
				// Activating does not leave the panel shown: it closes itself until an attempt
				// arrives.
				Assert.False(root.activeSelf);

				attempt.Dispatch();
				Assert.True(root.activeSelf);
				Assert.False(ModuleGoldActivationService.ModuleGoldActivationAllowed);

				panel.OnOkClick();
				Assert.True(ModuleGoldActivationService.ModuleGoldActivationAllowed);

				// Once gold activation is allowed, the same dispatch leaves the hidden panel
				// closed.
				root.SetActive(false);
				attempt.Dispatch();
				Assert.False(root.activeSelf);
			}
			finally
			{
				SetCustomParams(null);
			}
		}
	}
}
