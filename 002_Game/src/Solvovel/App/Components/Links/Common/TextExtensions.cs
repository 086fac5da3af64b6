using UnityEngine;
using UnityEngine.UI;

namespace Solvovel.App.Components.Links.Common
{
	public static class TextExtensions
	{
		/// <summary>
		/// Sets the label's text; a missing or destroyed label is left alone.
		/// </summary>
		public static void TrySetText(this Text label, string text)
		{
			if (label != null)
				label.text = text;
		}

		/// <summary>
		/// Sets the label's text and shows it; an empty text hides the label instead.
		/// </summary>
		public static void TrySetTextOrDisable(this Text label, string text)
		{
			if (label == null)
				return;
			label.text = text;
			label.gameObject.SetActive(!string.IsNullOrEmpty(text));
		}

		/// <summary>
		/// Sets the graphic's colour; a missing or destroyed graphic is left alone.
		/// </summary>
		public static void TrySetColor(this Graphic graphic, Color color)
		{
			if (graphic != null)
				graphic.color = color;
		}
	}
}
