/*
 * Processes one asset-loading request; the type is limited to LoadAssetToMemoryRequest or its
 * subclasses.
 */
using ZENRIVAN.ResourceSystem.Infrastructure;

namespace ZENRIVAN.ResourceSystem.ResourceProviders.AssetsProvider
{
    public interface IAssetsLoader<TRequest> where TRequest : LoadAssetToMemoryRequest
    {
        void ProcessRequest(TRequest request);
    }
}
