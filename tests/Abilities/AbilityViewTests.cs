/*
 * These tests build an AbilityView whose referenced children are created here and stored in the
 * view's private fields by reflection. Child adds a component and stores that component, while
 * ChildObject stores the GameObject itself. The reload bar's Image is also written into
 * ImageFloatValueRange's own private _image field. The test then starts a one-second reload and
 * follows the panel, the bar and the button frame by frame.
 */
using System.Reflection;
using Game.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.Abilities
{
	/// <summary>
	/// The ability button counts a reload down on its progress bar and takes taps again when it
	/// ends.
	/// </summary>
	public class AbilityViewTests
	{
		private static T Child<T>(AbilityView view, string field) where T : Component
		{
			var child = new GameObject(field);
			child.transform.SetParent(view.transform);
			var component = child.AddComponent<T>();
			// Looks the field up on AbilityView alone, so every name passed in must be a private
			// field declared on that class.
			typeof(AbilityView).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(view, component);
			return component;
		}

		private static GameObject ChildObject(AbilityView view, string field)
		{
			var child = new GameObject(field);
			child.transform.SetParent(view.transform);
			typeof(AbilityView).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(view, child);
			return child;
		}

		[Fact]
		public void ReloadingButtonFillsItsBarThenTakesTapsAgain()
		{
			EngineLoop.Reset();
			var view = new GameObject("ability").AddComponent<AbilityView>();
			var button = Child<Button>(view, "_button");
			Child<Image>(view, "_icon");
			Child<TimerUpgrade>(view, "_text").gameObject.AddComponent<Text>();
			var progress = Child<ImageFloatValueRange>(view, "_reloadingProgress");
			var bar = progress.gameObject.AddComponent<Image>();
			typeof(ImageFloatValueRange).GetField("_image", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(progress, bar);
			ChildObject(view, "_processingIndicator");
			ChildObject(view, "_broken");
			var panel = ChildObject(view, "_reloadingPanel");
			EngineLoop.RunFrames(1);

			// Inactive with 1 second starts a reload. The panel is shown at once and the button
			// stops taking taps before any frame runs.
			view.SetState(AbilityView.State.Inactive, 1f);
			Assert.True(panel.activeSelf);
			Assert.False(button.interactable);
			EngineLoop.RunFrames(15);
			// The bounds assume that 15 frames come to roughly half of the one-second reload, so
			// the fill should sit near 0.5.
			Assert.InRange(bar.fillAmount, 0.3f, 0.7f);

			// Within 40 more frames the reload must end. The panel hides and the button takes taps
			// again.
			Assert.True(EngineLoop.RunUntil(() => !panel.activeSelf, 40));
			Assert.True(button.interactable);
		}
	}
}
