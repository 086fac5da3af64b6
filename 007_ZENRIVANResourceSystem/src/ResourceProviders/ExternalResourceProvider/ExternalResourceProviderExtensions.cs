/*
 * Extension methods that let callers reach the ExternalResourceProvider through a ResourceSystem.
 * Each one fetches the provider bound to that system, forwards its arguments unchanged and returns
 * the provider's result. GetResourceProvider throws when no ExternalResourceProvider has been
 * bound, so Bind must come before any of these calls.
 */
using ZENRIVAN.ResourceSystem.Common;
using ZENRIVAN.ResourceSystem.Infrastructure;
using ZENRIVAN.ResourceSystem.ResourceProviders.ExternalResourceProvider.Requests;

namespace ZENRIVAN.ResourceSystem.ResourceProviders.ExternalResourceProvider
{
    public static class ExternalResourceProviderExtensions
    {
        /// <summary>
        /// Loads by URL. A null onProgress is passed on as is, priority defaults to Medium and the
        /// load mode defaults to Default.
        /// </summary>
        public static LoadExternalResourceRequest<TResourceType> LoadExternal<TResourceType>(
            this ResourceSystem resourceSystem, string url, OnResponse<TResourceType> onResponse,
            OnProgress onProgress = null,
            RequestPriority priority = RequestPriority.Medium,
            LoadMode loadMode = LoadMode.Default) where TResourceType : class
        {
            return resourceSystem.GetResourceProvider<ExternalResourceProvider>().LoadExternal(url, onResponse,
                                                                             onProgress,
                                                                             priority, loadMode);
        }

        /// <summary>
        /// Does the same forwarding for a LoadableContent item; its loaded form is delivered to
        /// response as TContentResourceType.
        /// </summary>
        public static LoadContentRequest<TContentType, TContentResourceType> LoadExternal<TContentType, TContentResourceType>(
            this ResourceSystem resourceSystem,
            TContentType content,
            OnResponse<TContentResourceType> response,
            OnProgress onProgress = null,
            RequestPriority priority = RequestPriority.Medium,
            LoadMode loadMode = LoadMode.Default)
            where TContentType : LoadableContent where TContentResourceType : class
        {
            return resourceSystem.GetResourceProvider<ExternalResourceProvider>().LoadExternal(content, response,
                                                                             onProgress,
                                                                             priority, loadMode);
        }

        /// <summary>
        /// Only passes the URL to the provider's IsInCache; the answer comes entirely from that
        /// provider.
        /// </summary>
        public static bool IsInCache(this ResourceSystem resourceSystem, string url)
        {
            return resourceSystem.GetResourceProvider<ExternalResourceProvider>().IsInCache(url);
        }

        /// <summary>
        /// Content overload of the cache check, forwarded the same way.
        /// </summary>
        public static bool IsInCache(this ResourceSystem resourceSystem, LoadableContent content)
        {
            return resourceSystem.GetResourceProvider<ExternalResourceProvider>().IsInCache(content);
        }
    }
}
