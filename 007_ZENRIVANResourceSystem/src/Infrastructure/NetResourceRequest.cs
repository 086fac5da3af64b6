/*
 * Adds to ResourceRequest the LoadMode the request should use, fixed at construction; response,
 * progress and priority go to the base.
 */
using ZENRIVAN.ResourceSystem.Common;

namespace ZENRIVAN.ResourceSystem.Infrastructure
{
    public class NetResourceRequest<TResourceType> : ResourceRequest<TResourceType>
    {
        public LoadMode LoadMode { get; private set; }

        public NetResourceRequest(LoadMode loadMode, OnResponse<TResourceType> onResponse, OnProgress onProgress, RequestPriority priority) : base(onResponse, onProgress, priority)
        {
            LoadMode = loadMode;
        }
    }
}
