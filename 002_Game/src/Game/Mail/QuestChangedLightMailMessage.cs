/*
 * Payload-free immediate notification whose id comes from the generic GenMessageId overload, keyed
 * on this type.
 */
namespace Game.Mail
{
	public class QuestChangedLightMailMessage : MailMessage
	{
		public QuestChangedLightMailMessage() : base(MailMessage.StorageType.IMMEDIATE_NOTIFICATION, MailMessage.GenMessageId<QuestChangedLightMailMessage>())
		{
		}
	}
}
