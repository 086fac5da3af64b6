/*
 * Request for loading a LoadableContent value: it stores the content and passes the load mode,
 * response, progress and priority to NetResourceRequest.
 */
using ZENRIVAN.ResourceSystem.Common;
using ZENRIVAN.ResourceSystem.Infrastructure;

namespace ZENRIVAN.ResourceSystem.ResourceProviders.ExternalResourceProvider.Requests
{
    public class LoadContentRequest<TContentType, TContentResourceType> : NetResourceRequest<TContentResourceType>
    {
        public TContentType Content { get; private set; }

        public LoadContentRequest(TContentType content, LoadMode loadMode, OnResponse<TContentResourceType> onResponse, OnProgress onProgress, RequestPriority priority)
            : base(loadMode, onResponse, onProgress, priority)
        {
            Content = content;
        }
    }
}
