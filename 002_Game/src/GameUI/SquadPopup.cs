/*
 * Builds a squad confirmation popup with a caption, main text and two buttons, Cancel then OK, and
 * loads it from the squad prefab path through UniversalPopup.Create.
 */
using System;

using Game.Localization;
using Game.Team;
using Game.Core;
using Game.Session;

namespace GameUI
{
	public class SquadPopup : UniversalPopup
	{
		// DATA

		// LOGIC

		// HELPERS

		public static UniversalPopup Create(string mainText, string caption, Action onOkClicked, Action onCancelClicked)
		{
			var parameters = new UniversalPopupParameters()
			{
				CaptionText = caption,
				MainText = mainText,
				HideButton = true,
				DialogType = UniversalPopupParameters.PopupType.Default,
				Buttons = new ButtonForPopupParameters[]
				{
					new ButtonForPopupParameters()
					{
						// Only the Cancel button sets PropagateBehaviorOnHideClick; the OK button
						// carries the Good decision color instead.
						OnClick = onCancelClicked,
						Text = Localization.GetText(CancelTag),
						PropagateBehaviorOnHideClick = true,
					},
					new ButtonForPopupParameters()
					{
						Text = Localization.GetText(OkTag),
						Decision = ButtonDecisionColor.Good,
						OnClick = onOkClicked
					},
				}
			};

			return UniversalPopup.Create(parameters, "UI/Popups/SquadPopup");
		}
	}
}
