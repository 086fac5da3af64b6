using System;
using System.IO;
using Game.LOD;
using UnityEngine;
using Xunit;

namespace Tests.Quality
{
	/// <summary>
	/// Rendered previews are kept as PNG files named by a hash of their key and size, and read
	/// back for the same key and size only.
	/// </summary>
	public class RenderImageCacheTests : IDisposable
	{
		private readonly string _folder = Path.Combine(Path.GetTempPath(), "render-cache-" + Guid.NewGuid().ToString("N"));

		public RenderImageCacheTests()
		{
			EngineLoop.Reset();
			Tests.Core.GameApp.Running();
			Application.persistentDataPath = _folder;
			var networkManager = new GameObject("NetworkManager").AddComponent<Game.Network.NetworkManager>();
			networkManager.Init();
			networkManager.gameVersion = "1.0";
		}

		public void Dispose()
		{
			Application.persistentDataPath = null;
			Directory.Delete(_folder, true);
		}

		[Fact]
		public void SavedRenderIsReadBackForItsKeyAndSize()
		{
			var cache = new RenderImageCacheService();
			cache.Begin();
			var render = new RenderTexture(8, 4, 16);
			render.Create();

			cache.SaveRenderToCache("mech_a", render);

			Assert.NotNull(cache.GetRenderFromCache("mech_a", 8, 4));
			Assert.Null(cache.GetRenderFromCache("mech_b", 8, 4));
			Assert.Null(cache.GetRenderFromCache("mech_a", 16, 4));
		}
	}
}
