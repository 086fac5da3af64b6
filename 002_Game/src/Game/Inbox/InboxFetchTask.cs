using System.IO;
using BattleMechs.Client.Api.V1.Communication;
using BattleMechs.Client.Message;

namespace Game.Inbox
{
	/// <summary>
	/// Fetches the next page of the player's inbox: at most a page of messages after the last
	/// record the inbox holds; each new message comes in as an added record. A failed fetch
	/// finishes with no changes.
	/// </summary>
	public class InboxFetchTask : IFetchTask
	{
		private readonly InboxService _inbox;
		private readonly int _pageSize;
		private GetInboxMessages _request;

		public InboxFetchTask(InboxService inbox, int pageSize)
		{
			_inbox = inbox;
			_pageSize = pageSize;
		}

		public Diff Diff { get; private set; }

		public void Launch()
		{
			var records = _inbox.Records;
			var last = records.Count > 0 ? records[records.Count - 1] as InboxRecord : null;
			_request = new GetInboxMessages(_pageSize, last != null ? last.Message.id : null, null, null, OnFetched, OnFailed, 1, null);
			_request.Start();
		}

		public void Cancel()
		{
			if (_request != null)
			{
				_request.Stop();
				_request = null;
			}
		}

		private void OnFetched(GetInboxMessages sender)
		{
			_request = null;
			var diff = new Diff();
			var serializer = new ProtoSerializer();
			if (sender.Response != null)
			{
				foreach (ChannelMessageEnvelop envelop in sender.Response)
				{
					var message = (InboxMessage)serializer.Deserialize(new MemoryStream(envelop.Data), null, typeof(InboxMessage));
					diff[new InboxRecord(message)] = RecordStatus.Added;
				}
			}
			Diff = diff;
			_inbox.CompleteFetch();
		}

		private void OnFailed(GetInboxMessages sender)
		{
			_request = null;
			_inbox.CompleteFetch();
		}
	}
}
