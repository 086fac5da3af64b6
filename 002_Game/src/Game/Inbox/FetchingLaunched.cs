/*
 * Payload-free immediate inbox notification whose message id is generated from this class's type
 * name.
 */
using Game.Mail;
using Tasks.Loading;

namespace Game.Inbox
{
	public class FetchingLaunched : InboxMailMessage
	{
		public FetchingLaunched( InboxService inbox ) :
			base ( MailMessage.StorageType.IMMEDIATE_NOTIFICATION, GenMessageId(typeof(FetchingLaunched).ToString()), inbox )
		{
		}
	}
}
