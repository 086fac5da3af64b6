/*
 * Loads content as bytes or asset bundles through a file cache, downloading the file first when
 * the cache lacks it and the mode is not Offline. Concurrent calls for equal content are merged:
 * pending loads and pending downloads are each kept in a dictionary keyed by content, and a later
 * caller only subscribes to the events of the pending request. A load that has to download reports
 * download progress in the first 80% of its range and cache loading in the last 20%.
 * DownloadContents starts one download per item and answers once, after every item has responded,
 * joining all error messages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using JetBrains.Annotations;
using ZENRIVAN.Common.Responses;
using ZENRIVAN.Common.Utils;
using ZENRIVAN.ResourceSystem.Infrastructure;
using UnityEngine;

namespace ZENRIVAN.ResourceSystem.Common
{
    public class ResourceLoader : IDisposable
    {
        #region consts

        /// <summary>
        /// Example: a download half done reports 0.5 * 0.8 = 0.4; a cache load half done afterwards
        /// reports 0.8 + 0.5 * 0.2 = 0.9.
        /// </summary>
        private const float ProgressPartLoadFile = 0.8f;
        private const float ProgressPartLoadData = 1f - ProgressPartLoadFile;

        #endregion

        /// <summary>
        /// At most one pending load per content, guarded by locking the dictionary itself; the
        /// entry may be a load of another result type.
        /// </summary>
        private readonly Dictionary<LoadableContent, LoadRequestBase> _loadRequests;
        /// <summary>
        /// At most one pending download per content; an entry is removed when its download
        /// responds, whether it succeeded or failed.
        /// </summary>
        private readonly Dictionary<LoadableContent, DownloadRequest> _downloadRequests;

        public IFileLoader FileLoader { get; private set; }

        public IFileCache FileCache { get; private set; }

        public IFileCacheFileInfoProvider FileCacheFileInfoProvider { get; private set; }

        public ResourceLoader([NotNull] IFileLoader fileLoader, [NotNull] IFileCache fileCache,
            [NotNull] IFileCacheFileInfoProvider fileCacheFileInfoProvider)
        {
            FileLoader = fileLoader;
            FileCache = fileCache;
            FileCacheFileInfoProvider = fileCacheFileInfoProvider;
            _loadRequests = new Dictionary<LoadableContent, LoadRequestBase>();
            _downloadRequests = new Dictionary<LoadableContent, DownloadRequest>();
        }

        /// <summary>
        /// Both public loaders share LoadResource and differ only in which cache method turns the
        /// cached file into a result.
        /// </summary>
        public void LoadData(LoadableContent content, LoadMode loadMode, OnProgress onProgress,
            OnResponse<byte[]> onResponse)
        {
            LoadResource(content, loadMode, FileCache.LoadData, onProgress, onResponse);
        }

        public void LoadBundle(LoadableContent content, LoadMode loadMode, OnProgress onProgress,
            OnResponse<AssetBundle> onResponse)
        {
            LoadResource(content, loadMode, FileCache.LoadBundle, onProgress, onResponse);
        }

        /// <summary>
        /// Everything runs under the _loadRequests lock, including starting a cache load or a
        /// download. C# locks are reentrant, so a cache loader that answers synchronously on this
        /// thread can still take the lock again to remove the entry.
        /// </summary>
        private void LoadResource<TDataType>(LoadableContent content, LoadMode loadMode,
            Action<FileInfo, OnProgress, OnResponse<TDataType>> loadFromCache,
            OnProgress onProgress,
            OnResponse<TDataType> onResponse)
        {
            lock(_loadRequests)
            {
                // Leaves loadRequestBase null when no request for this content is pending.
                _loadRequests.TryGetValue(content, out var loadRequestBase);

                // A pending request for the same content but a different result type fails this
                // cast; this request then loads on its own and leaves that request's entry alone.
                var loadRequest = loadRequestBase as LoadRequest<TDataType>;
                // Joining adds the caller to both events; progress already reported is not
                // replayed.
                if(loadRequest != null)
                {
                    loadRequest.ProgressChanged += onProgress;
                    loadRequest.ResponseReceived += onResponse;
                    return;
                }

                loadRequest = new LoadRequest<TDataType>(content, onProgress, onResponse);
                if(loadRequestBase == null)
                {
                    _loadRequests.Add(content, loadRequest);
                }

                // Forwarding through the request's event, rather than to onProgress directly,
                // makes callers who join later receive progress as well.
                OnProgress onRequestProgress = progress => loadRequest.OnProgress(progress);

                // Completion goes to the request's event, so one result answers the first caller
                // and every caller who joined.
                OnResponse<TDataType> onRequestResponse = response =>
                    {
                        // Removal takes the lock that guards additions and comes before the
                        // callbacks: a request for the same content either joined before it and
                        // is answered with them, or starts a load of its own.
                        lock(_loadRequests)
                        {
                            // The same test as the one before adding: only a request that stored
                            // itself in the dictionary removes the entry.
                            if(loadRequestBase == null)
                            {
                                _loadRequests.Remove(content);
                            }
                        }
                        loadRequest.OnResponse(response);
                    };

                var fileInfo = FileCacheFileInfoProvider.GetFileInfo(content);
                // A cache hit skips the download, and the cache loader's progress is passed on
                // unscaled.
                if(FileCache.Contains(fileInfo))
                {
                    loadFromCache(fileInfo, onRequestProgress, onRequestResponse);
                    return;
                }

                // The failure goes through onRequestResponse, so the pending entry is removed
                // before callers hear of it; Default and Online go on to download.
                if(loadMode == LoadMode.Offline)
                {
                    onRequestResponse.Call(new Exception(
                        $"Requested content '{fileInfo.Path}' not found in cache in {loadMode.ToString()} mode"));
                    return;
                }

                // DownloadContent takes the _downloadRequests lock while _loadRequests is still
                // held, and it may join a download already started by DownloadContent or
                // DownloadContents.
                DownloadContent(content, loadMode,
                    loadFileProgress => { onRequestProgress(loadFileProgress * ProgressPartLoadFile); },
                    downloadResponse =>
                    {
                        if(downloadResponse.HasErrors)
                        {
                            // A failed download ends the load without touching the cache.
                            onRequestResponse.Call(downloadResponse.Error);
                            return;
                        }

                        // DownloadContent adds the file to the cache before it responds, so the
                        // cache can now load it; its progress fills the remaining 20%.
                        loadFromCache(fileInfo,
                            loadDataProgress => { onRequestProgress(ProgressPartLoadFile + loadDataProgress * ProgressPartLoadData); }
                            , onRequestResponse);
                    });
            }
        }

        /// <summary>
        /// Total progress is the mean of the items' progress; example: with two items at 1.0 and
        /// 0.5, it reports (1.0 + 0.5) / 2 = 0.75. An empty list succeeds at once with no progress
        /// call.
        /// </summary>
        public void DownloadContents(List<LoadableContent> contents, LoadMode loadMode, OnProgress onProgress, OnResponse onResponse)
        {
            var contentsCount = contents.Count;
            if(contentsCount == 0)
            {
                onResponse.Call();
                return;
            }

            // One slot per list position, so each item's progress replaces only its own share of
            // the total.
            var contentProgress = new float[contentsCount];
            var errorStringBuilder = new StringBuilder();
            // Counts responses rather than distinct content: a duplicate entry joins the first
            // download or finds the file cached, still gets its own response, and so the count
            // still reaches contentsCount.
            var loadedContent = new List<LoadableContent>(contentsCount);

            Action<int, float> onContentProgress = (index, progress) =>
                {
                    contentProgress[index] = progress;
                    var totalProgress = contentProgress.Sum() / contentsCount;
                    onProgress(totalProgress);
                };

            // Downloads can finish at once on different threads, so the shared list and error
            // text are updated under a lock.
            Action<LoadableContent, SimpleResponse> onContentResponse = (content, contentResponse) =>
                {
                    lock(loadedContent)
                    {
                        if(contentResponse.HasErrors)
                        {
                            errorStringBuilder.AppendLine(contentResponse.Error.Message);
                        }

                        loadedContent.Add(content);

                        // Only the last response to arrive finds the count equal to contentsCount,
                        // so onResponse is called once; any errors become one exception with one
                        // message per line.
                        if(loadedContent.Count == contentsCount)
                        {
                            if(errorStringBuilder.Length == 0)
                            {
                                onResponse.Call();
                            }
                            else
                            {
                                onResponse.Call(new Exception(errorStringBuilder.ToString()));
                            }
                        }
                    }
                };

            for(var i = 0; i < contentsCount; i++)
            {
                // The for-loop variable is shared by all iterations, so each callback captures its
                // own copy to update the correct slot.
                var index = i;
                var content = contents[i];
                DownloadContent(content, loadMode,
                    progress => { onContentProgress(index, progress); },
                    contentResponse => { onContentResponse(content, contentResponse); });
            }
        }

        /// <summary>
        /// A file already cached succeeds at once without progress calls; the cache and Offline
        /// checks happen before the lock is taken.
        /// </summary>
        public void DownloadContent(LoadableContent content, LoadMode loadMode, OnProgress onProgress, OnResponse onResponse)
        {
            var fileInfo = FileCacheFileInfoProvider.GetFileInfo(content);
            if(FileCache.Contains(fileInfo))
            {
                onResponse.Call();
                return;
            }

            if(loadMode == LoadMode.Offline)
            {
                onResponse.Call(new Exception(
                    $"Requested content '{fileInfo.Path}' not found in cache in {loadMode.ToString()} mode"));
                return;
            }

            lock(_downloadRequests)
            {
                DownloadRequest downloadRequest;

                var url = content.DownloadUrl;
                // Joining a pending download adds the caller's callbacks; it does not start a
                // second transfer.
                if(_downloadRequests.TryGetValue(content, out downloadRequest))
                {
                    downloadRequest.ProgressChanged += onProgress;
                    downloadRequest.ResponseReceived += onResponse;
                    return;
                }

                downloadRequest = new DownloadRequest(content, onProgress, onResponse);
                // Registered before LoadFile starts, so a caller arriving during the transfer
                // joins instead of downloading the same file again.
                _downloadRequests.Add(content, downloadRequest);

                OnProgress onRequestProgress = progress => downloadRequest.OnProgress(progress);
                var cacheFolder = FileCache.GetCacheFolder();
                var cachePath = Path.Combine(cacheFolder, fileInfo.Path);
                FileLoader.LoadFile(url, cachePath,
                    loadFileProgress => { onRequestProgress(loadFileProgress); },
                    downloadResponse =>
                        {
                            lock(_downloadRequests)
                            {
                                if(downloadResponse.Success)
                                {
                                    // The MD5 is calculated from the downloaded file only when the
                                    // cache entry data did not supply one; it is set before Add,
                                    // so the cache receives it.
                                    if(string.IsNullOrEmpty(fileInfo.MD5))
                                    {
                                        fileInfo.MD5 = MD5.CalculateFileMD5(cachePath);
                                    }
                                    FileCache.Add(cachePath, fileInfo);
                                }

                                // Removed on failure as well, so a later call for this content
                                // tries the download again.
                                _downloadRequests.Remove(content);
                            }
                            // Callbacks run outside the lock, as a load that waits on this download
                            // takes the load requests' lock, which is held while downloads start.
                            downloadRequest.OnResponse(downloadResponse);
                        });
            }
        }

        /// <summary>
        /// Only forgets pending requests: loads and downloads already in progress keep their
        /// callbacks and still respond to their subscribers.
        /// </summary>
        public void Dispose()
        {
            lock(_downloadRequests)
            {
                _downloadRequests.Clear();
            }

            lock(_loadRequests)
            {
                _loadRequests.Clear();
            }
        }

        #region Nested type: DownloadRequest

        /// <summary>
        /// Gathers every caller's callbacks for one download, so a single file transfer answers
        /// them all.
        /// </summary>
        private class DownloadRequest : LoadRequestBase
        {
            public DownloadRequest(LoadableContent content, OnProgress onProgressChanged, OnResponse onResponseReceived)
            {
                Content = content;
                ProgressChanged += onProgressChanged;
                ResponseReceived += onResponseReceived;
            }

            public event OnResponse ResponseReceived;

            public void OnResponse(SimpleResponse response)
            {
                ResponseReceived?.Invoke(response);
            }
        }

        #endregion

        #region Nested type: LoadRequest

        /// <summary>
        /// The typed counterpart of DownloadRequest for loads; callers join only when they ask for
        /// the same result type.
        /// </summary>
        private class LoadRequest<TResourceType> : LoadRequestBase
        {
            public LoadRequest(LoadableContent content, OnProgress onProgressChanged, OnResponse<TResourceType> onResponseReceived)
            {
                Content = content;
                ProgressChanged += onProgressChanged;
                ResponseReceived += onResponseReceived;
            }

            public event OnResponse<TResourceType> ResponseReceived;

            public void OnResponse(ObjectResponse<TResourceType> response)
            {
                ResponseReceived?.Invoke(response);
            }
        }

        #endregion

        #region Nested type: LoadRequestBase

        /// <summary>
        /// Holds the shared progress event and lets _loadRequests store loads of any result type
        /// under one value type.
        /// </summary>
        private abstract class LoadRequestBase
        {
            protected LoadableContent Content { get; set; }

            public event OnProgress ProgressChanged;

            /// <summary>
            /// With no subscribers the null-conditional call does nothing.
            /// </summary>
            public void OnProgress(float progress)
            {
                ProgressChanged?.Invoke(progress);
            }
        }

        #endregion
    }
}
