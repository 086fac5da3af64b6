/*
 * Defines two immediate-notification mail messages that report whether sending a chat message
 * succeeded or failed, each carrying the chat concerned; each type derives its message id from its
 * own type name.
 */
using BattleMechs.Client;
using BattleMechs.Client.Api.V1.Communication;
using BattleMechs.Client.Api.V1.Notifications;
using Game.Commands;
using Game.Core.Types;
using Game.Localization;
using Game.Mail;
using Game.Model;
using Game.ProfileManager;
using GameUI.ItemTooltip;
using GameUI.VirtualBattle;

namespace Game.Core
{
    public class ChatMessageSendSuccess : MailMessage
    {
        public ChatMessageSendSuccess(ChatType chat)
            : base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId(typeof(ChatMessageSendSuccess).ToString()))
        {
            this.Chat = chat;
        }
        public ChatType Chat { get; private set; }
    }
    public class ChatMessageSendFailure : MailMessage
    {
        public ChatMessageSendFailure(ChatType chat)
            : base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId(typeof(ChatMessageSendFailure).ToString()))
        {
            this.Chat = chat;
        }
        public ChatType Chat { get; private set; }
    }
}
