/*
 * Typed request that stores the loaded resource and forwards the outcome to the OnResponse
 * callback after the base completion has updated state and raised Completed.
 */
using System;

namespace ZENRIVAN.ResourceSystem.Infrastructure
{
    public class ResourceRequest<TResourceType> : ResourceRequest
    {
        public OnResponse<TResourceType> Response { get; set; }
        public TResourceType Resource { get; private set; }

        public Type ResourceType { get; private set; }

        public ResourceRequest(OnResponse<TResourceType> onResponse, OnProgress onProgress, RequestPriority priority)
            : base(onProgress, priority)
        {
            Response = onResponse;
            ResourceType = typeof(TResourceType);
        }

        internal virtual void Complete(TResourceType resource)
        {
            Resource = resource;
            // Base completion with a null error sets the flags and raises Completed before
            // Response runs; Response is invoked without a null check.
            base.Complete(null);
            Response.Call(resource);
        }

        internal override void Complete(Exception error)
        {
            base.Complete(error);
            Response.Call<TResourceType>(error);
        }
    }
}
