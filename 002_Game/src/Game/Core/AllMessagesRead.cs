/*
 * Immediate-notification mail message whose id is generated from its own type name.
 */
using Game.Mail;

namespace Game.Core
{
	public class AllMessagesRead : MailMessage
	{
		public AllMessagesRead()
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId(typeof(AllMessagesRead).ToString()))
		{}
	}
}
