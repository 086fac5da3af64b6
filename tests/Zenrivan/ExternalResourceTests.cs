/*
 * Loads text from a local HTTP server through an ExternalResourceProvider bound to a
 * ResourceSystem. A folder file cache in a fresh temp folder fills both of the provider's cache
 * parameters. A TextCreator turns the downloaded bytes into strings, so LoadExternal<string>
 * answers with the file's text. Each test issues requests, runs engine frames through Wait.Until
 * until the callbacks have come, then checks the responses, the cache and the server's Hits, the
 * list of paths it was asked for. Dispose tears down the system and the server and deletes the
 * folder with its cached files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;
using ZENRIVAN.Common.Responses;
using ZENRIVAN.Common.Unity;
using ZENRIVAN.ResourceSystem.Common;
using ZENRIVAN.ResourceSystem.Infrastructure;
using ZENRIVAN.ResourceSystem.ResourceProviders.ExternalResourceProvider;
using ZENRIVAN.ResourceSystem.ResourceProviders.ExternalResourceProvider.Infrastructure;
using ResourceSystem = ZENRIVAN.ResourceSystem.ResourceSystem;

namespace Tests.Zenrivan
{
    /// <summary>
    /// 007: URL data through the file cache, load modes, and the request queue.
    /// </summary>
    public class ExternalResourceTests : IDisposable
    {
        /// <summary>
        /// One temp folder per test instance, so no cached file from one test can answer another.
        /// </summary>
        readonly string _folder = Wait.NewTempFolder();
        readonly LocalServer _server = new LocalServer();
        readonly ExternalResourceProvider _provider;
        /// <summary>
        /// Not readonly: the priority test replaces it with a system built with a limit of 1.
        /// </summary>
        ResourceSystem _system = new ResourceSystem();

        public ExternalResourceTests()
        {
            var cache = new FolderFileCache(_folder);
            _provider = new ExternalResourceProvider(new HttpFileLoader(), cache, cache);
            // Registers how string resources are built from bytes; the cast test registers the
            // same creator under Uri.
            _provider.SetResourceCreator<string>(new TextCreator());
            _system.Bind(_provider);
            // Hits records the path without its query, as the first test's assert on a URL with
            // ?hashCode=7 shows.
            _server.Files["files/greeting.txt"] = Encoding.UTF8.GetBytes("hello");
            // Reads CoroutineManager.Instance and discards the value, so its getter has run before
            // any load starts.
            var _ = CoroutineManager.Instance;
        }

        public void Dispose()
        {
            _system.Dispose();
            _server.Dispose();
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void LoadExternal_DownloadsIntoTheCache_ThenReadsFromIt()
        {
            var url = _server.Url("files/greeting.txt?hashCode=7");
            var progress = new List<float>();

            var first = Load(url, p => { lock (progress) progress.Add(p); });
            // Load waits for the first answer, so this second request comes after the download;
            // one server hit means it was read from the cache.
            var second = Load(url);

            Assert.Equal("hello", first.Object);
            Assert.Equal("hello", second.Object);
            Assert.Equal(new[] { "files/greeting.txt" }, _server.Hits);
            Assert.True(_system.IsInCache(url));
            // The download is the first 80% of the progress, the cache read the rest.
            Assert.Equal(new[] { 0.8f, 1f }, progress.Skip(progress.Count - 2));
        }

        [Fact]
        public void LoadExternal_Offline_FailsWhenNotCached()
        {
            // The folder is fresh, so nothing is cached: Offline fails without asking the server.
            var response = Load(_server.Url("files/greeting.txt"), loadMode: LoadMode.Offline);

            Assert.True(response.HasErrors);
            Assert.Contains("not found in cache in Offline mode", response.Error.Message);
            Assert.Empty(_server.Hits);
        }

        [Fact]
        public void LoadExternal_ACreatorOfAnotherType_FailsNamingBothTypes()
        {
            // The creator still returns a string, so casting it to Uri fails, and the error names
            // both short type names.
            _provider.SetResourceCreator<Uri>(new TextCreator());
            ObjectResponse<Uri> response = null;

            _system.LoadExternal<Uri>(_server.Url("files/greeting.txt"), r => response = r);

            // EngineLoop.RunFrame is passed to run between checks, as every wait on a response
            // here does.
            Assert.True(Wait.Until(() => response != null, EngineLoop.RunFrame));
            Assert.Contains("Can't cast resource of type 'String' to 'Uri'", response.Error.Message);
        }

        [Fact]
        public void ResourceLoader_DataAndBundleOfOneContentInFlight_AreBothAnswered()
        {
            var cache = new FolderFileCache(_folder);
            var loader = new ResourceLoader(new HttpFileLoader(), cache, cache);
            var content = new ExternalContent(_server.Url("files/greeting.txt"));
            // The server holds its answer for this path until Release is set, so both requests
            // below are made while one download is in flight.
            _server.HeldPath = "files/greeting.txt";
            ObjectResponse<byte[]> data = null;
            ObjectResponse<AssetBundle> bundle = null;

            loader.LoadData(content, LoadMode.Default, p => { }, r => data = r);
            loader.LoadBundle(content, LoadMode.Default, p => { }, r => bundle = r);
            _server.Release.Set();

            Assert.True(Wait.Until(() => data != null && bundle != null, EngineLoop.RunFrame));
            Assert.Equal("hello", Encoding.UTF8.GetString(data.Object));
            Assert.True(bundle.Success);
            // One hit: the data and the bundle request for the same content shared one download.
            Assert.Equal(new[] { "files/greeting.txt" }, _server.Hits);
            // Unload(true) frees the bundle with any objects loaded from it.
            bundle.Object.Unload(true);
        }

        [Fact]
        public void Requests_RunByPriority_AndACanceledOneNever()
        {
            _system.Dispose();
            // Under this system the requests below run one after another, as the order of Hits
            // shows.
            _system = new ResourceSystem(1);
            _system.Bind(_provider);
            foreach (var name in new[] { "slow", "low", "critical", "canceled" })
                _server.Files[name] = Encoding.UTF8.GetBytes(name);
            _server.HeldPath = "slow";
            var answered = 0;
            OnResponse<string> count = r => answered++;

            _system.LoadExternal(_server.Url("slow"), count);
            // Waiting for the held request to reach the server keeps the single slot busy while
            // the others queue.
            Assert.True(Wait.Until(() => _server.Hits.Count == 1));
            _system.LoadExternal(_server.Url("low"), count, priority: RequestPriority.Low);
            _system.LoadExternal(_server.Url("critical"), count, priority: RequestPriority.Critical);
            var canceled = _system.LoadExternal(_server.Url("canceled"), count, priority: RequestPriority.High);
            canceled.Cancel();
            _server.Release.Set();

            Assert.True(Wait.Until(() => answered == 3, EngineLoop.RunFrame));
            // Critical, issued after Low, ran first; the canceled High request never reached the
            // server and its callback never counted.
            Assert.Equal(new[] { "slow", "critical", "low" }, _server.Hits);
            Assert.True(canceled.IsCanceled);
        }

        /// <summary>
        /// Issues a string load, waits for its answer and returns it; progress and load mode pass
        /// straight through.
        /// </summary>
        ObjectResponse<string> Load(string url, OnProgress onProgress = null, LoadMode loadMode = LoadMode.Default)
        {
            ObjectResponse<string> response = null;
            _system.LoadExternal<string>(url, r => response = r, onProgress, loadMode: loadMode);
            Assert.True(Wait.Until(() => response != null, EngineLoop.RunFrame));
            return response;
        }

        /// <summary>
        /// Reads the bytes as UTF-8 text.
        /// </summary>
        class TextCreator : IResourceCreator
        {
            public object Create(byte[] data)
            {
                // Returns a string whatever type it was registered for, which is what makes the
                // Uri registration fail at the cast.
                return Encoding.UTF8.GetString(data);
            }
        }
    }
}
