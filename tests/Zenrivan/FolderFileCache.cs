/*
 * Stores downloaded files in one folder and keeps a plain text index of the cached paths, which is
 * read on construction and appended on Add. A file on disk that never got into the index is not
 * counted as cached. The index set is locked for every read and write because the resource system
 * may call in from more than one thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using ZENRIVAN.Common.Unity;
using ZENRIVAN.ResourceSystem.Common;
using ZENRIVAN.ResourceSystem.Infrastructure;
using FileInfo = ZENRIVAN.ResourceSystem.Common.FileInfo;

namespace Tests.Zenrivan
{
    /// <summary>
    /// The caller's IFileCache for 007 on a folder: one file per content key and hash code; a file
    /// counts as cached once Add has listed it in the folder's index, so a broken download does not.
    /// </summary>
    class FolderFileCache : IFileCache, IFileCacheFileInfoProvider
    {
        readonly string _folder;
        readonly string _indexPath;
        readonly HashSet<string> _files;

        public FolderFileCache(string folder)
        {
            _folder = folder;
            _indexPath = Path.Combine(folder, "index.txt");
            // Starts from the existing index, so a new cache over the same folder knows the files
            // cached earlier.
            _files = new HashSet<string>(File.Exists(_indexPath) ? File.ReadAllLines(_indexPath) : new string[0]);
        }

        public FileInfo GetFileInfo(LoadableContent content)
        {
            // The path is the key alone, or the key and hash joined by a dot: a hash of "7" turns
            // key K into "K.7".
            var path = content.HashCode == null ? content.GetKey() : content.GetKey() + "." + content.HashCode;
            return new FileInfo(path, content.HashCode, content.MD5);
        }

        public bool Contains(FileInfo fileInfo)
        {
            lock (_files)
                return _files.Contains(fileInfo.Path);
        }

        public void Add(string sourcePath, FileInfo fileInfo)
        {
            lock (_files)
            {
                // HashSet.Add returns false for a path already known, so each path is written to
                // the index once.
                if (_files.Add(fileInfo.Path))
                    File.AppendAllLines(_indexPath, new[] { fileInfo.Path });
            }
        }

        public void LoadData(FileInfo fileInfo, OnProgress onProgress, OnResponse<byte[]> onResponse)
        {
            byte[] data;
            try
            {
                // The cached path is relative to the folder.
                data = File.ReadAllBytes(Path.Combine(_folder, fileInfo.Path));
            }
            catch (Exception exception)
            {
                // A missing or unreadable file is answered with the exception and no progress.
                onResponse.Call(exception);
                return;
            }
            // Progress goes to 1 before the data is answered.
            onProgress(1f);
            onResponse.Call(data);
        }

        /// <summary>
        /// Bundles are opened on the main thread, in a coming frame.
        /// </summary>
        public void LoadBundle(FileInfo fileInfo, OnProgress onProgress, OnResponse<AssetBundle> onResponse)
        {
            // The bundle is opened through the coroutine manager's Dispatch rather than on the
            // calling thread.
            CoroutineManager.Instance.Dispatch(() =>
            {
                var bundle = AssetBundle.LoadFromFile(Path.Combine(_folder, fileInfo.Path));
                // AssetBundle.LoadFromFile returns null on failure instead of throwing, so a null
                // bundle is answered as an error.
                if (bundle == null)
                {
                    onResponse.Call(new Exception("Can't open bundle " + fileInfo.Path));
                    return;
                }
                onProgress(1f);
                onResponse.Call(bundle);
            });
        }

        /// <summary>
        /// Returns the folder given at construction, which cache paths are relative to.
        /// </summary>
        public string GetCacheFolder()
        {
            return _folder;
        }
    }
}
