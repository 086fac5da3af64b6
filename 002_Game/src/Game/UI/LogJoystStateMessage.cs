/*
 * Payload-free immediate mail message, its id generated from its own type name.
 */
using Game.Mail;

namespace Game.UI
{
	public class LogJoystStateMessage : MailMessage
	{
		public LogJoystStateMessage() :
			base( StorageType.IMMEDIATE_NOTIFICATION, GenMessageId(typeof(LogJoystStateMessage).ToString()) )
		{
		}
	}
}
