using System;
using Game.Localization;
using Game.Mail;

namespace GameUI
{
	/// <summary>
	/// Tells of a clan mate's gift of festival money; onClose runs when the player closes it.
	/// </summary>
	public static class FestivalMoneyGiftPopup
	{
		private const string TextTag = "clan/gift_receive_message_festival";

		public static UniversalPopup Create(ClanGiftMailMessage message, Action onClose)
		{
			var text = Localization.GetFormattedText(TextTag, false, message.SenderName, message.Count, message.FestivalType);
			return ClanGiftPopup.Create(text, onClose);
		}
	}
}
