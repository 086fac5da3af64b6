/*
 * Drives the ButtonClick UI test action. With a confirmation popup open, an action keyed
 * "UniversalPopup.Cancel" must fail while its start delay is positive. Once the delay is negative,
 * it must click the cancel button exactly once. An action with an unknown key never passes.
 */
using Game.Core;
using GameUI;
using Tests.Core;
using UnityEngine;
using UTests.Actions;
using Xunit;

namespace Tests.Misc
{
	/// <summary>
	/// A UI test action finds its control through the shipped test path dictionary and acts once its
	/// start delay is spent.
	/// </summary>
	public class UiTestActionTests
	{
		public UiTestActionTests()
		{
			EngineLoop.Reset();
			GameResources.Use();
		}

		[Fact]
		public void ButtonClickClicksTheButtonItsKeyNamesAfterTheDelay()
		{
			MenuContext.CoreGameUI = new CoreGameUI();
			try
			{
				var cancelled = 0;
				UniversalPopup.CreateConfirmation("Leave", "Leave the squad?", null, () => cancelled++);
				EngineLoop.RunFrame();
				var action = new GameObject("action").AddComponent<ButtonClick>();
				action.testPathKey = "UniversalPopup.Cancel";
				action.startDelay = 0.5f;

				// A start delay of 0.5 is still pending, so TestAction returns false and nothing
				// is clicked.
				bool whileWaiting = action.TestAction();
				// A negative delay counts as spent, so the next call finds the cancel button,
				// clicks it and passes.
				action.startDelay = -1f;
				bool afterDelay = action.TestAction();

				Assert.False(whileWaiting);
				Assert.True(afterDelay);
				Assert.Equal(1, cancelled);
			}
			finally
			{
				// CoreGameUI is static, so it is reset in finally even when an assertion fails.
				MenuContext.CoreGameUI = null;
			}
		}

		[Fact]
		public void ActionWithAnUnknownKeyDoesNotPass()
		{
			var action = new GameObject("action").AddComponent<ButtonClick>();
			action.testPathKey = "missing";
			action.startDelay = -1f;

			Assert.False(action.TestAction());
		}
	}
}
