/*
 * Builds a matchmaking popup with a localized main text and one Cancel button, and loads it from
 * the matchmaking prefab path through UniversalPopup.Create.
 */
using System;

using Game.Localization;
using Game.Team;
using Game.Core;
using Game.Session;

namespace GameUI
{
	public class MatchmakingPopup : UniversalPopup
	{
		// DATA

		// LOGIC

		// HELPERS

		public static UniversalPopup Create(Action hideMatchmakingPopup)
		{
			var parameters = new UniversalPopupParameters()
			{
				MainText = Localization.GetText("MATCHMAKING"),
				Buttons = new ButtonForPopupParameters[]
				{
					new ButtonForPopupParameters()
					{
						Text = Localization.GetText(CancelTag),
					}
				}
			};

			// The result is typed as the base UniversalPopup, not MatchmakingPopup.
			return UniversalPopup.Create(parameters, "UI/Popups/MatchmakingPopup");
		}

		
	}
}
