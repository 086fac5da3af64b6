/*
 * Immediate-notification mail message that reports a record added to a chat's history, with the
 * chat type, the record and its position. The message id comes from the type name.
 */
using Game.Mail;

namespace Game.Core
{
    public class ChatMessageAdded : MailMessage
    {
        public ChatMessageAdded(ChatType chat, ChatHistoryRecord message, int position)
            : base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId(typeof(ChatMessageAdded).ToString()))
        {
            Chat = chat;
            Message = message;
            Position = position;
        }

        public ChatType Chat { get; private set; }

        public ChatHistoryRecord Message { get; private set; }

        public int Position { get; private set; }
    }
}
