/*
 * Checks that a colour blinker tied to a control's state tints the control's image when the
 * control becomes enabled. Any later state change gives back the original colour. The control
 * raises its state event with the new and old states on every change.
 */
using System;
using System.Reflection;
using Game.Common;
using Game.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.Hud
{
	/// <summary>
	/// A HUD control that becomes usable again (disabled to enabled) blinks its colour; any other
	/// change stops the blink and gives the colour back.
	/// </summary>
	public class ControlBlinkerTests
	{
		private class Control : MonoBehaviour, IStatefulUIControl
		{
			public UIControlState state { get; set; }

			public event Action<UIControlState, UIControlState, IStatefulUIControl> UIControlStateChangedEvent;

			public void Change(UIControlState newState)
			{
				var oldState = state;
				state = newState;
				UIControlStateChangedEvent(newState, oldState, this);
			}
		}

		/// <summary>
		/// Takes the declaring type explicitly because the blink colours are private fields of the
		/// ColorBlinker base class, which reflection on the derived type does not expose.
		/// </summary>
		private static void Set(Type type, object target, string field, object value)
		{
			type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
		}

		[Fact]
		public void ControlEnabledAgainBlinksUntilItsStateChanges()
		{
			EngineLoop.Reset();
			var button = new GameObject("button");
			var image = button.AddComponent<Image>();
			image.color = Color.white;
			var control = button.AddComponent<Control>();
			var blinker = button.AddComponent<UIControlStateEnableBlinker>();
			Set(typeof(UIControlStateEnableBlinker), blinker, "_uiControlStateComponent", control);
			Set(typeof(ColorBlinker), blinker, "_blinkMultiplier", new Color(0.5f, 0.5f, 0.5f, 1f));
			Set(typeof(ColorBlinker), blinker, "_blinkAddition", new Color(0.25f, 0f, 0f, 0f));
			EngineLoop.RunFrame();

			control.Change(UIControlState.Enabled);
			EngineLoop.RunFrame();

			// White times (0.5, 0.5, 0.5, 1) plus (0.25, 0, 0, 0) gives (0.75, 0.5, 0.5, 1).
			Assert.Equal(new Color(0.75f, 0.5f, 0.5f, 1f), image.color);

			control.Change(UIControlState.Active);

			Assert.Equal(Color.white, image.color);
		}
	}
}
