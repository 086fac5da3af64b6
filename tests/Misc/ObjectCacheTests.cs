using Game.ObjectCache;
using UnityEngine;
using Xunit;

namespace Tests.Misc
{
	/// <summary>
	/// The object cache keeps one cache per prefab, and a cache hands out a copy again once it has
	/// gone inactive.
	/// </summary>
	public class ObjectCacheTests
	{
		[Fact]
		public void CacheReusesACopyOnceItIsInactive()
		{
			EngineLoop.Reset();
			var prefab = new GameObject("capsule");
			prefab.AddComponent<CachedObject>();

			var cache = ObjectCacheManager.instance.GetCache(prefab);
			var first = cache.TryRetainObject();
			var whileInUse = cache.TryRetainObject();
			first.gameObject.SetActive(false);
			var afterRelease = cache.TryRetainObject();

			Assert.Same(cache, ObjectCacheManager.instance.GetCache(prefab));
			Assert.NotSame(first, whileInUse);
			Assert.Same(first, afterRelease);
			Assert.True(afterRelease.gameObject.activeSelf);
		}

		[Fact]
		public void PrefabWithoutCachedObjectHasNoCache()
		{
			EngineLoop.Reset();

			Assert.Null(ObjectCacheManager.instance.GetCache(new GameObject("plain")));
		}
	}
}
