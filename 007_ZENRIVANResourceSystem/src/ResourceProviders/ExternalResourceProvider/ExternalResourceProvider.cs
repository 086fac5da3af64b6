/*
 * Loads files by URL or by content description, turns the loaded bytes into typed objects through
 * creators registered per type, and reports whether content is already cached. A caller first
 * registers an IResourceCreator for each result type. It then calls LoadExternal, which builds a
 * request, attaches a ProcessAction and passes it to ResourceSystem.AddRequest. When that action
 * runs, the shared ResourceLoader fetches the bytes and the creator keyed by the request's
 * ResourceType builds the object. The request is then completed with either that object or an
 * exception. Response handlers are wrapped so they run through CoroutineManager.Instance.Dispatch,
 * and exceptions they throw are logged instead of propagated.
 */
using System;
using ZENRIVAN.Common.Extensions;
using ZENRIVAN.Common.Unity;
using ZENRIVAN.ResourceSystem.Common;
using ZENRIVAN.ResourceSystem.Infrastructure;
using ZENRIVAN.ResourceSystem.ResourceProviders.ExternalResourceProvider.Infrastructure;
using ZENRIVAN.ResourceSystem.ResourceProviders.ExternalResourceProvider.Requests;
using UnityEngine;

namespace ZENRIVAN.ResourceSystem.ResourceProviders.ExternalResourceProvider
{
    public class ExternalResourceProvider : ResourceProvider, IDisposable
    {
        /// <summary>
        /// No-op progress callback used when a caller passes no onProgress, so neither LoadExternal
        /// overload stores a null progress handler on its request.
        /// </summary>
        private readonly OnProgress _progressDummy = progress => { };

        /// <summary>
        /// One loader built from the three file services in the constructor, shared by every
        /// request this provider issues, and released in Dispose.
        /// </summary>
        private readonly ResourceLoader _resourceLoader;

        /// <summary>
        /// Provider-wide load mode used by any request that asks for LoadMode.Default; the
        /// constructor sets it to Online.
        /// </summary>
        public LoadMode LoadMode { get; set; }

        public IFileLoader FileLoader { get; private set; }
        public IFileCache FileCache { get; private set; }
        public IFileCacheFileInfoProvider FileCacheFileInfoProvider { get; private set; }

        /// <summary>
        /// Creators keyed by the exact Type a request asks for; TryGetValue does not search base
        /// types or interfaces, so a creator registered for a base class is not used for a derived
        /// TResourceType.
        /// </summary>
        public System.Collections.Generic.Dictionary<Type, IResourceCreator> ResourceCreators { get; private set; }

        //----------------------------------------------
        //  Constructor
        //----------------------------------------------

        public ExternalResourceProvider(IFileLoader fileLoader, IFileCache fileCache, IFileCacheFileInfoProvider fileCacheFileInfoProvider)
        {
            FileLoader = fileLoader;
            FileCache = fileCache;
            FileCacheFileInfoProvider = fileCacheFileInfoProvider;
            LoadMode = LoadMode.Online;
            ResourceCreators = new System.Collections.Generic.Dictionary<Type, IResourceCreator>();

            _resourceLoader = new ResourceLoader(FileLoader, FileCache, FileCacheFileInfoProvider);
        }

        //----------------------------------------------
        //  Public Functions
        //----------------------------------------------

        public void SetResourceCreator<TResourceType>(IResourceCreator creator)
        {
            SetResourceCreator(typeof (TResourceType), creator);
        }

        public void SetResourceCreator(Type resourceType, IResourceCreator creator)
        {
            // Indexer assignment replaces a creator already set for this type instead of throwing
            // on a duplicate key.
            ResourceCreators[resourceType] = creator;
        }

        //----------------------------------------------
        //  Requests
        //----------------------------------------------

        public LoadExternalResourceRequest<TResourceType> LoadExternal<TResourceType>(
            string url,
            OnResponse<TResourceType> onResponse,
            OnProgress onProgress = null,
            RequestPriority priority = RequestPriority.Medium,
            LoadMode loadMode = LoadMode.Default)
            where TResourceType : class
        {
            // Wraps the caller's handler so it runs through CoroutineManager.Instance.Dispatch,
            // and an exception it throws is logged with the URL instead of reaching the loader's
            // completion path.
            OnResponse<TResourceType> onResponseDispatch = response =>
            {
                CoroutineManager.Instance.Dispatch(() =>
                {
                    try
                    {
                        onResponse(response);
                    }
                    catch (Exception exception)
                    {
                        Debug.LogError(string.Format("Error in response handler for requested url '{0}' : {1}\n{2}", url, exception.Message, exception.StackTrace));
                    }
                });
            };

            var request = new LoadExternalResourceRequest<TResourceType>(url, GetRequestLoadMode(loadMode), onResponseDispatch, onProgress ?? _progressDummy, priority);
            // Parsing the URL here means a malformed URL throws from LoadExternal itself, before
            // any request is added; the parsed content is captured by ProcessAction.
            var content = new ExternalContent(request.Url);
            // ProcessAction is assigned before AddRequest, so the load work is already attached
            // when the request is handed over.
            request.ProcessAction = () => { LoadExternalResource(content, request); };

            ResourceSystem.AddRequest(request);

            return request;
        }

        public LoadContentRequest<TContentType, TResourceType> LoadExternal<TContentType, TResourceType>(
            TContentType content,
            OnResponse<TResourceType> onResponse,
            OnProgress onProgress = null,
            RequestPriority priority = RequestPriority.Medium, LoadMode loadMode = LoadMode.Default)
            where TContentType : LoadableContent
            where TResourceType : class
        {
            OnResponse<TResourceType> onResponseDispatch = response =>
            {
                CoroutineManager.Instance.Dispatch(() =>
                {
                    try
                    {
                        onResponse(response);
                    }
                    catch (Exception exception)
                    {
                        // Same wrapping as the URL overload, but the log identifies the content by
                        // its GetKey value.
                        Debug.LogError(string.Format("Error in response handler for requested content '{0}' : {1}\n{2}", content.GetKey(), exception.Message, exception.StackTrace));
                    }
                });
            };

            var request = new LoadContentRequest<TContentType, TResourceType>(content, GetRequestLoadMode(loadMode), onResponseDispatch, onProgress ?? _progressDummy, priority);
            request.ProcessAction = () => { LoadExternalResource(content, request); };

            ResourceSystem.AddRequest(request);

            return request;
        }

        //----------------------------------------------
        //  Cache control
        //----------------------------------------------

        public bool IsInCache(string url)
        {
            // Uses the same key derivation as LoadExternal, since both build an ExternalContent
            // from the URL.
            return IsInCache(new ExternalContent(url));
        }

        public bool IsInCache(LoadableContent content)
        {
            // The lookup goes through the file info derived for the content, so two contents that
            // map to equal file info count as the same cached file.
            var fileInfo = FileCacheFileInfoProvider.GetFileInfo(content);
            return FileCache.Contains(fileInfo);
        }
        
        //----------------------------------------------
        //  Private Functions
        //----------------------------------------------

        private void LoadExternalResource<TContentType, TContentResourceType>(TContentType content, NetResourceRequest<TContentResourceType> request)
            where TContentType : LoadableContent
            where TContentResourceType : class
        {
            // Serves both request kinds; each path in this callback completes the request, either
            // with an error or with the created object.
            _resourceLoader.LoadData(content, request.LoadMode, request.OnProgress,
                response =>
                {
                    if (response.HasErrors)
                    {
                        request.Complete(response.Error);
                        return;
                    }

                    var contentResourceType = request.ResourceType;

                    IResourceCreator creator;
                    // A missing creator is reported as a failed request rather than thrown, so the
                    // caller learns of it through its response handler.
                    if (!ResourceCreators.TryGetValue(contentResourceType, out creator))
                    {
                        var exception = new Exception(string.Format("Creator for type '{0}' not setted", contentResourceType.Name));
                        request.Complete(exception);
                        return;
                    }

                    var bytes = response.Object;

                    try
                    {
                        var resource = creator.Create(bytes);

                        // Null and wrong-type results are thrown so the catch below wraps them
                        // with the type and creator names, like any exception from the creator.
                        if (resource == null)
                        {
                            throw new Exception("Resource creator return 'null'");
                        }

                        // as yields null on a mismatch; for example, a creator returning a
                        // Texture2D for a string request fails with "Can't cast resource of type
                        // 'Texture2D' to 'String'".
                        TContentResourceType result = resource as TContentResourceType;
                        if (result == null)
                        {
                            throw new Exception(string.Format("Can't cast resource of type '{0}' to '{1}'", resource.GetType().Name, contentResourceType.Name));
                        }

                        request.Complete(result);
                    }
                    catch (Exception exception)
                    {
                        var resultException = new Exception(string.Format("Can't create resource with type '{0}' using '{1}': {2}", contentResourceType.Name, creator.GetType().Name, exception.Message), exception);
                        request.Complete(resultException);
                    }
                });
        }

        private LoadMode GetRequestLoadMode(LoadMode loadMode)
        {
            // Example: with LoadMode set to Online, a request passing Default gets Online, while
            // any explicit non-Default value is kept as passed.
            if (loadMode != LoadMode.Default)
            {
                return loadMode;
            }

            return LoadMode;
        }

        //----------------------------------------------
        //  IDisposable
        //----------------------------------------------

        public void Dispose()
        {
            // Only the loader is released here; registered creators and the injected file services
            // are not disposed.
            if (_resourceLoader != null)
            {
                _resourceLoader.Dispose();
            }
        }
    }
}
