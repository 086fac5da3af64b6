using System;

namespace GameUI
{
	/// <summary>
	/// Tells of a gift from a clan mate; onClose runs when the player closes it, by OK or hide.
	/// </summary>
	public static class ClanGiftPopup
	{
		public static UniversalPopup Create(string text, Action onClose)
		{
			return UniversalPopup.CreateSimple(string.Empty, text, onClose, onClose);
		}
	}
}
