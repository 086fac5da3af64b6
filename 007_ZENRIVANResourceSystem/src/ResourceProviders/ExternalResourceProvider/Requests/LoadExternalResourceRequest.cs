/*
 * Request for loading from a plain URL: it keeps the URL, which ExternalResourceProvider turns
 * into an ExternalContent, and passes the load mode, callbacks and priority to NetResourceRequest.
 */
using ZENRIVAN.ResourceSystem.Common;
using ZENRIVAN.ResourceSystem.Infrastructure;

namespace ZENRIVAN.ResourceSystem.ResourceProviders.ExternalResourceProvider.Requests
{
    public class LoadExternalResourceRequest<TResourceType> : NetResourceRequest<TResourceType>
    {
        public string Url { get; private set; }

        //----------------------------------------------
        //  Constructor
        //----------------------------------------------

        public LoadExternalResourceRequest(string url, LoadMode loadMode, OnResponse<TResourceType> onResponse, OnProgress onProgress, RequestPriority priority)
            : base(loadMode, onResponse, onProgress, priority)
        {
            Url = url;
        }
    }
}
