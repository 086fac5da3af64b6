/*
 * Each TResource type gets its own static, settable provider slot.
 */
namespace Game.Resource
{
  public static class ResourceProvider<TResource> where TResource : class, IResource
  {
    public static IResourceProvider<TResource> instance { get; set; }
  }
}
