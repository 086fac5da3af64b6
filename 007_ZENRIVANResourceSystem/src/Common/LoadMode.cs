/*
 * In ResourceLoader only Offline differs: content missing from the cache fails instead of
 * downloading.
 */
namespace ZENRIVAN.ResourceSystem.Common
{
    public enum LoadMode
    {
        Default,
        Online,
        Offline
    }
}
