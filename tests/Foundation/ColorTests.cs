/*
 * Checks that a fading panel recolours a graphic beneath it. The test builds a panel with an image
 * child and writes the fade's private multiplier and addition by reflection. It then lets one
 * frame pass, calls Fade and compares the image colour with the expected tint.
 */
using System.Reflection;
using Game.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.Foundation
{
	/// <summary>
	/// A fading panel (FadedColorEffect) tints the UI graphics under it.
	/// </summary>
	public class ColorTests
	{
		/// <summary>
		/// Writes a private instance field by name, searching only the target's own type, so a
		/// field declared on a base class is not found.
		/// </summary>
		private static void SetSerialized(object target, string field, object value)
		{
			target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
		}

		[Fact]
		public void FadeMapsEachGraphicColourThroughMultiplierAndAddition()
		{
			EngineLoop.Reset();
			var panel = new GameObject("Panel");
			var icon = new GameObject("Icon");
			icon.transform.SetParent(panel.transform);
			var image = icon.AddComponent<Image>();
			image.color = new Color(1f, 0.5f, 0.2f, 1f);
			var fade = panel.AddComponent<FadedColorEffect>();
			SetSerialized(fade, "_fadeColorMultiplier", new Vector4(0.5f, 0.5f, 0.5f, 1f));
			SetSerialized(fade, "_fadeColorAddition", new Vector4(0.1f, 0.1f, 0.1f, 0f));
			EngineLoop.RunFrame();

			fade.Fade();

			// Each channel becomes colour times multiplier plus addition: red 1×0.5+0.1=0.6, green
			// 0.5×0.5+0.1=0.35, blue 0.2×0.5+0.1=0.2, alpha 1×1+0=1.
			Assert.Equal(new Color(0.6f, 0.35f, 0.2f, 1f), image.color);
		}
	}
}
