/*
 * Builds a manifest by hand: asset hero depends on armor, scene arena depends on armor, and each
 * of the three sits in its own bundle, served by the local server under bundles/ plus the bundle
 * name. A ManifestResourceProvider initialized with it is bound to a ResourceSystem, with a folder
 * file cache in a temp folder. Tests load assets for a referrer GameObject, release them per
 * referrer or through UnloadUnused, load scenes and bundles, then check what stays in memory and
 * which paths the server was asked for. Every wait runs engine frames until the callback has come.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using ZENRIVAN.Common.Responses;
using ZENRIVAN.Common.Unity;
using ZENRIVAN.ResourceSystem.Common;
using ZENRIVAN.ResourceSystem.ResourceProviders.AssetsProvider;
using ZENRIVAN.ResourceSystem.ResourceProviders.ExternalResourceProvider;
using ZENRIVAN.ResourceSystem.ResourceProviders.ManifestResourceProvider;
using ZENRIVAN.ResourceSystem.ResourceProviders.ManifestResourceProvider.Infrastructure;
using Object = UnityEngine.Object;
using SceneManager = UnityEngine.SceneManagement.SceneManager;
using ResourceSystem = ZENRIVAN.ResourceSystem.ResourceSystem;

namespace Tests.Zenrivan
{
    /// <summary>
    /// 007: assets and scenes from bundles described by a manifest: hero depends on armor, each in
    /// its own bundle; the arena scene needs armor.
    /// </summary>
    public class ManifestResourceTests : IDisposable
    {
        readonly string _folder = Wait.NewTempFolder();
        readonly LocalServer _server = new LocalServer();
        readonly ResourceSystem _system = new ResourceSystem();
        readonly ManifestResourceProvider _provider;
        /// <summary>
        /// The referrer for most loads; Unload and UnloadUnused release only what no live referrer
        /// still holds.
        /// </summary>
        readonly GameObject _owner = new GameObject("owner");

        public ManifestResourceTests()
        {
            var manifest = new ResourceSystemManifest();
            // The collection initializer adds to the Dependencies list the AssetInfo already has.
            manifest.AssetInfos["hero"] = new AssetInfo("hero") { Dependencies = { "armor" } };
            manifest.AssetInfos["armor"] = new AssetInfo("armor");
            manifest.SceneInfos["arena"] = new SceneInfo("arena") { Dependencies = { "armor" } };
            // Bundle names differ from asset names, so the Hits checks show which bundles were
            // fetched.
            AddBundle(manifest, "heroes", "hero");
            AddBundle(manifest, "gear", "armor");
            AddBundle(manifest, "scenes", "arena");
            // Called once every asset, scene and bundle info is in place, before the provider gets
            // the manifest.
            manifest.Initialize();

            var cache = new FolderFileCache(_folder);
            _provider = new ManifestResourceProvider(new HttpFileLoader(), cache, cache);
            _provider.Initialize(manifest);
            _system.Bind(_provider);
            // Reads CoroutineManager.Instance and discards the value, so its getter has run before
            // any load.
            var _ = CoroutineManager.Instance;
        }

        public void Dispose()
        {
            _system.Dispose();
            _server.Dispose();
            Object.DestroyImmediate(_owner);
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void LoadAsset_LoadsItWithItsDependencyBundles()
        {
            // Asked for as "Hero" yet named "hero": the lookup here doesn't depend on case, as the
            // assert shows.
            var hero = Load("Hero", _owner);

            Assert.Equal("hero", hero.name);
            Assert.True(_provider.IsInMemory("armor"));
            // Both bundles were fetched, armor's as hero's dependency; sorted because the download
            // order isn't fixed.
            Assert.Equal(new[] { "bundles/gear", "bundles/heroes" }, Sorted(_server.Hits));
        }

        [Fact]
        public void Unload_ReleasesTheAsset_AndOnlyBundlesNoLiveAssetNeeds()
        {
            var hero = Load("hero", _owner);

            _system.Unload("hero", GameObjectReferrer.Create(_owner));

            Assert.False(_provider.IsInMemory("hero"));
            // Unity's == is true for a destroyed object, so the hero was destroyed, not only
            // dropped.
            Assert.True(hero == null);
            // Armor, loaded as hero's dependency, is still in memory after hero is released.
            Assert.True(_provider.IsInMemory("armor"));
        }

        [Fact]
        public void Unload_ByOneReferrer_KeepsTheAssetForTheOther()
        {
            var other = new GameObject("other");
            var hero = Load("hero", _owner);
            Load("hero", other);

            _system.Unload("hero", GameObjectReferrer.Create(_owner));
            // Other still holds the hero, so the first release leaves it loaded and alive.
            Assert.True(_provider.IsInMemory("hero"));
            Assert.True(hero != null);

            _system.Unload("hero", GameObjectReferrer.Create(other));
            Assert.False(_provider.IsInMemory("hero"));
            Object.DestroyImmediate(other);
        }

        [Fact]
        public void UnloadUnused_KeepsAssetsWhileAnyReferrerLives()
        {
            var other = new GameObject("other");
            var hero = Load("hero", _owner);
            // The second load returns the same object, not a new copy.
            Assert.Same(hero, Load("hero", other));

            Object.DestroyImmediate(other);
            _system.UnloadUnused();
            // Other is destroyed but _owner lives, so UnloadUnused keeps the hero.
            Assert.True(_provider.IsInMemory("hero"));

            Object.DestroyImmediate(_owner);
            _system.UnloadUnused();
            Assert.False(_provider.IsInMemory("hero"));
            // With both referrers destroyed, UnloadUnused releases and destroys it.
            Assert.True(hero == null);
        }

        [Fact]
        public void LoadAssets_Offline_FailsWhenNotCached()
        {
            SimpleResponse response = null;

            // Offline with an empty cache: an error, and the server is never asked.
            _system.LoadAssets<Object>(new List<string> { "armor" }, _owner, r => response = r, loadMode: LoadMode.Offline);

            Assert.True(Wait.Until(() => response != null, EngineLoop.RunFrame));
            Assert.True(response.HasErrors);
            Assert.Empty(_server.Hits);
        }

        [Fact]
        public void LoadScene_Additive_LoadsDependenciesAndKeepsTheSceneAlreadyThere()
        {
            // An object already in the open scene; additive loading must leave it, where
            // LoadSceneMode.Single would close its scene.
            var lobbyObject = new GameObject("lobby object");
            SimpleResponse response = null;
            var responses = 0;

            _system.LoadScene("arena", _owner, r => { response = r; responses++; }, loadSceneMode: LoadSceneMode.Additive);

            Assert.True(Wait.Until(() => response != null, EngineLoop.RunFrame));
            Assert.True(response.Success);
            Assert.Equal(1, responses);
            Assert.True(SceneManager.GetSceneByName("arena").isLoaded);
            Assert.True(_provider.IsInMemory("armor"));
            Assert.True(lobbyObject != null);
            Object.DestroyImmediate(lobbyObject);
            // Unloaded so the next test starts without the arena scene.
            SceneManager.UnloadSceneAsync("arena");
        }

        [Fact]
        public void LoadScene_Offline_FailsWhenNotCached()
        {
            SimpleResponse response = null;

            _system.LoadScene("arena", _owner, r => response = r, loadMode: LoadMode.Offline);

            Assert.True(Wait.Until(() => response != null, EngineLoop.RunFrame));
            Assert.True(response.HasErrors);
            Assert.Empty(_server.Hits);
        }

        [Fact]
        public void LoadBundles_AnswersOnce_WithTheError()
        {
            var responses = new List<SimpleResponse>();

            _system.LoadBundles(new List<BundleInfo> { _provider.Manifest.BundleInfos["gear"] }, r => responses.Add(r), loadMode: LoadMode.Offline);

            Assert.True(Wait.Until(() => responses.Count > 0));
            // Two more frames after the first answer, time for a second one to arrive; Single then
            // checks none did.
            EngineLoop.RunFrames(2);
            Assert.Single(responses);
            Assert.True(responses[0].HasErrors);
        }

        Object Load(string key, GameObject referrer)
        {
            ObjectResponse<Object> response = null;
            _system.LoadAsset<Object>(key, referrer, r => response = r);
            Assert.True(Wait.Until(() => response != null, EngineLoop.RunFrame));
            // Fails with the load's error message, or none when the error is null.
            Assert.True(response.Success, response.Error == null ? null : response.Error.Message);
            return response.Object;
        }

        void AddBundle(ResourceSystemManifest manifest, string name, string asset)
        {
            manifest.BundleInfos[name] = new BundleInfo(name, new List<string> { asset })
            {
                // Points the bundle at the local server; its bytes are the bundle name as text.
                DownloadUrl = _server.Url("bundles/" + name),
                HashCode = "1"
            };
            _server.Files["bundles/" + name] = Encoding.UTF8.GetBytes(name);
        }

        static List<string> Sorted(List<string> items)
        {
            // Copies under a lock on the list itself, which holds only if the writers lock the
            // same list, then sorts ordinally so the check doesn't depend on download order.
            lock (items)
            {
                var copy = new List<string>(items);
                copy.Sort(StringComparer.Ordinal);
                return copy;
            }
        }
    }
}
