using System.Collections.Generic;
using Game.Inbox;

namespace Game.Core
{
	/// <summary>
	/// The compensations the player was told of through the inbox: a compensation read (its popup
	/// closed) has its inbox entry marked read on the server.
	/// </summary>
	public class CompensationNotificationService : Service
	{
		private readonly List<MarkMessagesAsReaded> _requests = new List<MarkMessagesAsReaded>();

		/// <summary>
		/// Marks the compensation's inbox entry read; a compensation without one asks nothing.
		/// </summary>
		public void RemoveReadInbox(string inboxId)
		{
			if (string.IsNullOrEmpty(inboxId))
			{
				return;
			}

			var request = new MarkMessagesAsReaded(new List<string> { inboxId }, r => _requests.Remove(r), r => _requests.Remove(r), 3, null);
			_requests.Add(request);
			request.Start();
		}

		public override void End()
		{
			foreach (var request in _requests)
			{
				request.Stop();
			}
			_requests.Clear();
		}
	}
}
