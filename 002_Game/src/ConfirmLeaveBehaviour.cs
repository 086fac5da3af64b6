/*
 * Sets up a leave-battle yes/no popup from localized tags, with no background shown and closing on
 * background click; the yes and no callbacks go to the base class.
 */
using Game.Common.Chat;
using Game.Localization;
using System;
using UnityEngine;

public class ConfirmLeaveBehaviour : GameplayYesNoPopupBehaviour {

	const string bodyTag = "combat/info_leave_battle";
    const string yesTag = "combat/continue_battle";
    const string noTag = "combat/leave_battle";

	public ConfirmLeaveBehaviour(Action onYes, Action onNo) : base(onYes, onNo) {
		
		this.Body = Game.Localization.Localization.GetText(bodyTag, false);
		this.YesText = Game.Localization.Localization.GetText(yesTag);
		this.NoText = Game.Localization.Localization.GetText(noTag);
		this.ShowBackground = false;
		this.HideOnBGClick = true;
	}
}
