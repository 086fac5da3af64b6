/*
 * Base for providers that keeps a back-reference to the ResourceSystem, set through the internal
 * Bind call.
 */
namespace ZENRIVAN.ResourceSystem.Infrastructure
{
	public abstract class ResourceProvider
	{
		public ResourceSystem ResourceSystem { get; private set; }

		internal void Bind(ResourceSystem resourceSystem)
		{
			ResourceSystem = resourceSystem;
		}

	}
}
