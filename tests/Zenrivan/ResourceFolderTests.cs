/*
 * Runs a ResourceSystem over a ResourceFolderResourceProvider whose manifest maps keys to
 * Resources paths. Resources.AssetLoader is swapped for a delegate that returns one in-memory
 * object for the two known paths and null for any other path. Dispose puts the host loader back,
 * because that static is shared by every test.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using ZENRIVAN.Common.Responses;
using ZENRIVAN.Common.Unity;
using ZENRIVAN.ResourceSystem.ResourceProviders.AssetsProvider;
using ZENRIVAN.ResourceSystem.ResourceProviders.ResourceFolderResourceProvider;
using Object = UnityEngine.Object;
using ResourceSystem = ZENRIVAN.ResourceSystem.ResourceSystem;
using SceneManager = UnityEngine.SceneManagement.SceneManager;

namespace Tests.Zenrivan
{
    /// <summary>
    /// 007: assets of the Resources folder by key, and scenes by name.
    /// </summary>
    public class ResourceFolderTests : IDisposable
    {
        readonly ResourceSystem _system = new ResourceSystem();
        readonly ResourceFolderResourceProvider _provider = new ResourceFolderResourceProvider();
        readonly GameObject _owner = new GameObject("owner");
        readonly Object _icon = new Object { name = "icon" };
        readonly Func<string, Type, Object> _hostLoader = Resources.AssetLoader;

        public ResourceFolderTests()
        {
            // Keys map to paths: "icon" to "UI/icon" and "banner" to "UI/banner".
            _provider.Initialize(new ResourceFolderManifest { { "icon", "UI/icon" }, { "banner", "UI/banner" } });
            _system.Bind(_provider);
            Resources.AssetLoader = (path, type) => path == "UI/icon" || path == "UI/banner" ? _icon : null;
            var _ = CoroutineManager.Instance;
        }

        public void Dispose()
        {
            Resources.AssetLoader = _hostLoader;
            _system.Dispose();
            Object.DestroyImmediate(_owner);
        }

        [Fact]
        public void LoadAsset_ByKey_LoadsTheResourceOnce()
        {
            var referrer = GameObjectReferrer.Create(_owner);

            // "Icon" finds the key "icon", and a second load by another referrer returns the same
            // object.
            Assert.Same(_icon, Load("Icon", referrer));
            Assert.True(_provider.IsInMemory("icon"));
            Assert.Same(_icon, Load("icon", new Owner()));
        }

        [Fact]
        public void LoadAssets_UnderAForcedReference_AreUnloadedByIt()
        {
            var screen = new ReferenceInfo(new Owner(), "screen");
            var keys = new List<string> { "icon", "banner" };
            SimpleResponse response = null;

            // The load is registered under the screen reference rather than the owner's, so an
            // Unload with that reference frees both assets.
            _provider.LoadAssets<Object>(keys, GameObjectReferrer.Create(_owner), r => response = r, forceReferenceInfo: screen);
            Assert.True(Wait.Until(() => response != null, EngineLoop.RunFrame));
            _provider.Unload(keys, screen);

            Assert.True(response.Success);
            Assert.False(_provider.IsInMemory("icon"));
            Assert.False(_provider.IsInMemory("banner"));
        }

        [Fact]
        public void LoadScene_ByName()
        {
            SimpleResponse response = null;

            // The scene is loaded by name, without any manifest entry for it.
            _provider.LoadScene("menu", new Owner(), r => response = r, loadSceneMode: LoadSceneMode.Additive);

            Assert.True(Wait.Until(() => response != null, EngineLoop.RunFrame));
            Assert.True(response.Success);
            Assert.True(SceneManager.GetSceneByName("menu").isLoaded);
            SceneManager.UnloadSceneAsync("menu");
        }

        Object Load(string key, IReferrer referrer)
        {
            ObjectResponse<Object> response = null;
            // The third argument is passed as null.
            _system.LoadAsset<Object>(key, referrer, null, r => response = r);
            Assert.True(Wait.Until(() => response != null, EngineLoop.RunFrame));
            return response.Object;
        }

        /// <summary>
        /// A holder of assets that stays alive.
        /// </summary>
        class Owner : IReferrer
        {
            /// <summary>
            /// Always false, so references held by an Owner never count as dead.
            /// </summary>
            public bool IsDisposed()
            {
                return false;
            }
        }
    }
}
