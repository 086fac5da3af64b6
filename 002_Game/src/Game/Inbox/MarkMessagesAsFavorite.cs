/*
 * Inbox request that asks the REST communication resource to mark the given message ids as
 * favorite, handing the callbacks, retry count and timeouts to the base request.
 */
namespace Game.Inbox
{
    using System.Collections.Generic;
    using BattleMechs.Client;
    using Game.Core;
    using Game.Requests;

    public class MarkMessagesAsFavorite : InboxRequest<MarkMessagesAsFavorite>
    {
        private List<string> _ids;

        public MarkMessagesAsFavorite(
            List<string> ids,
            OnSuccess onSuccess,
            OnFailure onFailure,
            int retryCount,
            float[] timeouts)
            : base(onSuccess, onFailure, retryCount, timeouts)
        {
            // Only the list reference is kept, so later changes the caller makes to it are seen
            // when DoRequest sends it.
            _ids = ids;
        }

        /// <summary>
        /// The base request supplies these callbacks, and the Holder from the client call is
        /// returned unchanged.
        /// </summary>
        protected override Holder DoRequest(global::System.Action onSuccess, ErrorCallback onFailure)
        {
            return RestApiClient.CommunicationResource.MarkMessagesAsFavorite(_ids, onSuccess, onFailure);
        }
    }
}
