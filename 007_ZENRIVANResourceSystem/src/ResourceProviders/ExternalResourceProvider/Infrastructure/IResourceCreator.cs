/*
 * Builds an object of any type from raw bytes.
 */
namespace ZENRIVAN.ResourceSystem.ResourceProviders.ExternalResourceProvider.Infrastructure
{
    public interface IResourceCreator
    {
        object Create(byte[] data);
    }
}
