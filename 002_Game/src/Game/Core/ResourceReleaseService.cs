using Game.Resource;

namespace Game.Core
{
	/// <summary>
	/// Frees memory when the system runs low: the timed release that waits is done now, and the
	/// unused assets are dropped whatever the quality settings say.
	/// </summary>
	public class ResourceReleaseService : Service
	{
		public void ForceUnload()
		{
			ReleaseResourceManager.ResourceReleaseRequest();
			ApplicationContext.ResourcesService.UnloadUnused();
		}
	}
}
