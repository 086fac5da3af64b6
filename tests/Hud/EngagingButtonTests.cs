using Game.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Tests.Hud
{
	/// <summary>
	/// A held engaging button is active while pressed and disengages only its delay after the
	/// pointer is lifted; its state changes are announced to listeners.
	/// </summary>
	public class EngagingButtonTests
	{
#pragma warning disable 612
		[Fact]
		public void ButtonDisengagesItsDelayAfterRelease()
		{
			EngineLoop.Reset();
			var button = new GameObject("fire").AddComponent<EngagingButton>();
			typeof(EngagingButton).GetField("_disengageDelay", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(button, 0.5f);
			var changes = 0;
			button.UIControlStateChangedEvent += (newState, oldState, control) => changes++;
			Assert.Equal(UIControlState.Enabled, button.state);

			var pointer = new PointerEventData(null) { pointerId = 1 };
			button.OnPointerDown(pointer);
			Assert.Equal(UIControlState.Active, button.state);

			button.OnPointerUp(pointer);
			EngineLoop.RunFrame();
			Assert.Equal(UIControlState.Active, button.state);

			for (int i = 0; i < 60; i++)
			{
				EngineLoop.RunFrame();
			}
			Assert.Equal(UIControlState.Enabled, button.state);
			Assert.Equal(2, changes);
		}
#pragma warning restore 612
	}
}
