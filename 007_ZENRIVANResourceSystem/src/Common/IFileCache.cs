/*
 * Contracts for a local file cache and for mapping content to its cache entry. The cache checks
 * for, adds and loads files as bytes or asset bundles. ResourceLoader places downloads under the
 * cache folder at each entry's path.
 */
using JetBrains.Annotations;
using ZENRIVAN.ResourceSystem.Infrastructure;
using UnityEngine;

namespace ZENRIVAN.ResourceSystem.Common
{
    #region Public

    public interface IFileCache
    {
        bool Contains(FileInfo fileInfo);

        void Add([NotNull] string sourcePath, FileInfo fileInfo);

        void LoadData(FileInfo fileInfo, OnProgress onProgress, OnResponse<byte[]> onResponse);

        void LoadBundle(FileInfo fileInfo, OnProgress onProgress, OnResponse<AssetBundle> onResponse);

        /// <summary>
        /// ResourceLoader joins this folder with FileInfo.Path to choose where a download is
        /// written.
        /// </summary>
        string GetCacheFolder();
    }

    public interface IFileCacheFileInfoProvider
    {
        FileInfo GetFileInfo(LoadableContent content);
    }

    #endregion
}
