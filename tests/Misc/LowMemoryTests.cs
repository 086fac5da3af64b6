using Game.Core;
using UnityEngine;
using Xunit;

namespace Tests.Misc
{
	/// <summary>
	/// The system's low-memory warning (LowMemoryReceiver) lets its listeners free their own
	/// resources, then the app drops the unused assets (ResourceReleaseService).
	/// </summary>
	public class LowMemoryTests
	{
		[Fact]
		public void WarningReachesListenersThenUnloadsUnusedAssets()
		{
			Tests.Core.GameApp.Running();
			var receiver = new GameObject("LowMemoryReceiver").AddComponent<LowMemoryReceiver>();
			var released = 0;
			var loadWaited = false;
			receiver.OnResourceReleaseRequest += () => released++;

			receiver.ResourceReleaseRequest("low_memory");
			ApplicationContext.ResourcesService.WaitForUnload(() => loadWaited = true);
			EngineLoop.RunUntil(() => loadWaited, 30);
			Object.Destroy(receiver.gameObject);

			Assert.Equal(1, released);
			Assert.True(loadWaited);
		}
	}
}
