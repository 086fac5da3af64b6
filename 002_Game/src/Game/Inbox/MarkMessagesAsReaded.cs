namespace Game.Inbox
{
	using System.Collections.Generic;
	using BattleMechs.Client;
	using Game.Core;
	using Game.Requests;

	/// <summary>
	/// Marks the given inbox messages as read on the server, tried again as Request does.
	/// </summary>
	public class MarkMessagesAsReaded : InboxRequest<MarkMessagesAsReaded>
	{
		private List<string> _ids;

		public MarkMessagesAsReaded(
			List<string> ids,
			OnSuccess onSuccess,
			OnFailure onFailure,
			int retryCount,
			float[] timeouts)
			: base(onSuccess, onFailure, retryCount, timeouts)
		{
			_ids = ids;
		}

		protected override Holder DoRequest(global::System.Action onSuccess, ErrorCallback onFailure)
		{
			return RestApiClient.CommunicationResource.MarkMessagesAsReaded(_ids, onSuccess, onFailure);
		}
	}
}
