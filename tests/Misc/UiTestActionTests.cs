using UnityEngine;
using UnityEngine.UI;
using UTests.Actions;
using UTests.Utils;
using Xunit;

namespace Tests.Misc
{
	/// <summary>
	/// A UI test action finds its control through the test path dictionary and acts once its start
	/// delay is spent.
	/// </summary>
	public class UiTestActionTests
	{
		[Fact]
		public void ButtonClickClicksTheButtonItsKeyNamesAfterTheDelay()
		{
			EngineLoop.Reset();
			var go = new GameObject("PlayButton");
			var button = go.AddComponent<Button>();
			button.image = go.AddComponent<Image>();
			int clicks = 0;
			button.onClick.AddListener(() => clicks++);
			TestPathDictionary.Instance.entries.Add(new TestPathDictionary.Entry { key = "play", path = "PlayButton" });
			var action = new GameObject("action").AddComponent<ButtonClick>();
			action.testPathKey = "play";
			action.startDelay = 0.5f;

			bool whileWaiting = action.TestAction();
			action.startDelay = -1f;
			bool afterDelay = action.TestAction();

			Assert.False(whileWaiting);
			Assert.True(afterDelay);
			Assert.Equal(1, clicks);
		}

		[Fact]
		public void ActionWithAnUnknownKeyDoesNotPass()
		{
			EngineLoop.Reset();
			var action = new GameObject("action").AddComponent<ButtonClick>();
			action.testPathKey = "missing";
			action.startDelay = -1f;

			Assert.False(action.TestAction());
		}
	}
}
