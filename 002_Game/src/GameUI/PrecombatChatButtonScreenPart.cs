using Game.Mail;
using UnityEngine;

namespace GameUI
{
	/// <summary>
	/// The button of the squad and duel screens that opens their chat panel; the panel's opening is
	/// posted (ChatUIOpenedMessage) with its width.
	/// </summary>
	public class PrecombatChatButtonScreenPart : BaseUIScreenPart
	{
		[SerializeField] private RectTransform _chatPanel;

		public void OpenChat()
		{
			if (_chatPanel == null || _chatPanel.gameObject.activeSelf)
				return;
			_chatPanel.gameObject.SetActive(true);
			MailMessenger.AddMessageToInbox(new ChatUIOpenedMessage(true, _chatPanel.rect.width));
		}
	}
}
