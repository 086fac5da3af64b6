/*
 * Sets up a leave-battle yes/no popup from localized tags, with the background shown and closing
 * on background click; the yes and no callbacks go to the base class.
 */
using Game.Common.Chat;
using Game.Localization;
using System;
using UnityEngine;

public class NoobLeaveBehaviour : GameplayYesNoPopupBehaviour {

	const string bodyTag = "combat/text_leave_battle";
	const string yesTag = "combat/spectator";
    const string noTag = "combat/leave_battle";

	public NoobLeaveBehaviour(Action onYes, Action onNo) : base(onYes, onNo) {
		
		this.Body = Game.Localization.Localization.GetText(bodyTag, false);
		this.YesText = Game.Localization.Localization.GetText(yesTag);
		this.NoText = Game.Localization.Localization.GetText(noTag);
		this.ShowBackground = true;
		this.HideOnBGClick = true;
	}
}
