/*
 * Immediate-notification mail message that reports a record removed from a chat's history, with
 * the chat type and the removed record.
 */
using Game.Mail;

namespace Game.Core
{
    public class ChatMessageRemoved : MailMessage
    {
        public ChatMessageRemoved(ChatType chat, ChatHistoryRecord message)
            : base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId(typeof(ChatMessageRemoved).ToString()))
        {
            Chat = chat;
            Message = message;
        }

        public ChatType Chat { get; private set; }

        public ChatHistoryRecord Message { get; private set; }
    }
}
