/*
 * Typed request with no fields of its own; all of its state, including the load mode, comes from
 * the base constructor.
 */
using ZENRIVAN.ResourceSystem.Common;
using ZENRIVAN.ResourceSystem.Infrastructure;

namespace ZENRIVAN.ResourceSystem.ResourceProviders.AssetsProvider
{
	public class LoadSubAssetRequest<TResourceType> : NetResourceRequest<TResourceType>
	{
		public LoadSubAssetRequest(OnResponse<TResourceType> onResponse, OnProgress onProgress, RequestPriority priority, LoadMode loadMode)
			: base(loadMode, onResponse, onProgress, priority)
		{

		}

	}
}
