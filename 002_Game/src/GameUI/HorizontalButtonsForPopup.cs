using System.Collections.Generic;
using UnityEngine.UI;

namespace GameUI
{
	/// <summary>
	/// A popup's buttons in one row, set apart by Spacing.
	/// </summary>
	public class HorizontalButtonsForPopup : BaseButtonsForPopup
	{
		/// <summary>
		/// The gap between the buttons, that of the row's layout group.
		/// </summary>
		public float Spacing
		{
			get
			{
				var layout = GetComponent<HorizontalLayoutGroup>();
				return layout != null ? layout.spacing : 0f;
			}
			set
			{
				var layout = GetComponent<HorizontalLayoutGroup>();
				if (layout != null)
					layout.spacing = value;
			}
		}

		/// <summary>
		/// The buttons in the order they were added.
		/// </summary>
		public List<ButtonForPopup> ButtonList
		{
			get
			{
				var buttons = new List<ButtonForPopup>();
				ButtonForPopup button;
				for (var i = 0; TryGetButtonByIndex(i, out button); i++)
					buttons.Add(button);
				return buttons;
			}
		}

		/// <summary>
		/// Puts the first button at the row's left edge and the last at its right edge (the
		/// others keep their places).
		/// </summary>
		public void SetButtonsBySides()
		{
			List<ButtonForPopup> buttons = ButtonList;
			for (var i = 0; i < buttons.Count; i++)
			{
				var rect = buttons[i].GetComponent<UnityEngine.RectTransform>();
				if (rect == null || (i > 0 && i < buttons.Count - 1))
					continue;
				float side = i == 0 ? 0f : 1f;
				rect.anchorMin = new UnityEngine.Vector2(side, rect.anchorMin.y);
				rect.anchorMax = new UnityEngine.Vector2(side, rect.anchorMax.y);
				rect.pivot = new UnityEngine.Vector2(side, rect.pivot.y);
				rect.anchoredPosition = new UnityEngine.Vector2(0f, rect.anchoredPosition.y);
			}
		}

		public void SetSpacing(float spacing)
		{
			Spacing = spacing;
		}

		/// <summary>
		/// Shows the loading sign on the button at the index, if there is one.
		/// </summary>
		public void TryShowOrHideLoading(int buttonIndex)
		{
			TryShowOrHideLoading(buttonIndex, true);
		}
	}
}
