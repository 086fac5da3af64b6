namespace ZENRIVAN.ResourceSystem.Infrastructure
{
    /// <summary>
    /// Request with no result. Completed handlers run before the response callback.
    /// </summary>
    public class SimpleRequest : ResourceRequest
    {
        public OnResponse Response { get; set; }

        public SimpleRequest(OnResponse onResponse, OnProgress onProgress, RequestPriority priority)
            : base(onProgress, priority)
        {
			Response = onResponse;
        }

        internal override void Complete()
        {
            base.Complete();
            // Response must be non-null; it is invoked with no null check. Complete(error) sets
            // Error and comes here, so the response fires once.
            if (Error != null)
                Response.Call(Error);
            else
                Response.Call();
        }

    }
}
