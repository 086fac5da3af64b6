/*
 * Exposes a single check of whether the implementing object is disposed.
 */
namespace ZENRIVAN.ResourceSystem.ResourceProviders.AssetsProvider
{
    public interface IReferrer
    {
        bool IsDisposed();
    }
}
