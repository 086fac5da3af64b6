/*
 * Payload-free inbox notification delivered immediately, its message id generated from this
 * class's type name.
 */
using Game.Mail;
using Tasks.Loading;

namespace Game.Inbox
{
	public class FetchingCanceled : InboxMailMessage
	{
		public FetchingCanceled( InboxService inbox ) :
			base ( MailMessage.StorageType.IMMEDIATE_NOTIFICATION, GenMessageId(typeof(FetchingCanceled).ToString()), inbox )
		{
		}
	}
}
