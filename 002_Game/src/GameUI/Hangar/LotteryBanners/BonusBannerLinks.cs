/*
 * Renders a two-line bonus label. Each line's text comes from FormatLine and is pushed to its line
 * view, and the background icon is chosen by LabelStyle.
 */
using BattleMechs.Client.Message;
using GameUI.UI_3._0.Localization;
using Solvovel.App.Components;
using Solvovel.App.Components.Links;
using UnityEngine;

namespace GameUI.Hangar.LotteryBanners
{
	public class BonusBannerLinks : LinkNode, IItemRenderer<LotteryLabelMessage>
	{
		private ChangeIconById Background => RequireComponent<ChangeIconById>("#background");
		private LineLinks Line1 => RequireLinks<LineLinks>("#line1");
		private LineLinks Line2 => RequireLinks<LineLinks>("#line2");

		public void SetData(LotteryLabelMessage data)
		{
			RenderLine(data.LabelLine1, data.LabelValue1, Line1);
			RenderLine(data.LabelLine2, data.LabelValue2, Line2);
			
			ChangeIconById.Change(data.LabelStyle, Background.gameObject);
		}
		
		private void RenderLine(string lineFormat, int value, LineLinks lineView)
		{
			string text = FormatLine(lineFormat, value);
			lineView.ActivateState(text);
		}

		/// <summary>
		/// A key with a positive value gives formatted localized text, and a key alone gives plain
		/// localized text. A positive value without a key gives the number, so ("", 25) gives "25".
		/// With neither, the result is null; zero or negative values count as no value.
		/// </summary>
		public static string FormatLine(string lineFormat, int value)
		{
			var hasValue = value > 0;
			var hasFormat = !string.IsNullOrEmpty(lineFormat);

			string text = null;
			if (hasFormat)
			{
				text = hasValue
					?Game.Localization.Localization.GetFormattedText(lineFormat, value)
					: Game.Localization.Localization.GetText(lineFormat, true);
			}
			else if(hasValue)
			{
				text = value.ToString();
			}

			return text;
		}
	}
}
