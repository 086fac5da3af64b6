/*
 * Immediate inbox notification carrying a fetch status and a diff that maps each inbox record to
 * its record status; both are set only by the constructor.
 */
using Game.Mail;
using System.Collections.Generic;
using Tasks.Loading;

namespace Game.Inbox
{
	public class FetchingFinished : InboxMailMessage
	{
		public FetchingStatus Status
		{
			get;
			private set;
		}

		public Dictionary<IInboxRecord, RecordStatus> Diff
		{
			get;
			private set;
		}

		public FetchingFinished( InboxService inbox, FetchingStatus status, Dictionary<IInboxRecord, RecordStatus> diff ) :
			base( MailMessage.StorageType.IMMEDIATE_NOTIFICATION, GenMessageId(typeof(FetchingFinished).ToString()), inbox )
		{
			Status = status;
			Diff = diff;
		}
	}
}
