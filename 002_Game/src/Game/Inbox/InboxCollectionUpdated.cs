/*
 * Immediate inbox notification carrying a diff that maps each changed inbox record to its record
 * status, assigned only in the constructor.
 */
using Game.Mail;
using System.Collections.Generic;
using Tasks.Loading;

namespace Game.Inbox
{
	public class InboxCollectionUpdated : InboxMailMessage
	{
		public Dictionary<IInboxRecord, RecordStatus> Diff
		{
			get;
			private set;
		}

		public InboxCollectionUpdated( InboxService inbox, Dictionary<IInboxRecord, RecordStatus> diff ) :
			base( MailMessage.StorageType.IMMEDIATE_NOTIFICATION, GenMessageId(typeof(FetchingFinished).ToString()), inbox )
		{
			Diff = diff;
		}
	}
}
