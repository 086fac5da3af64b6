/*
 * Empty subclass that adds nothing to BaseButtonsForPopup and inherits all its behavior.
 */
using UnityEngine;
using Game.Localization;
using Game.Multiplayer;

namespace GameUI
{
	public class ButtonsForPopup : BaseButtonsForPopup
	{
		// DATA

		// LOGIC

		// HELPERS
	}
}
