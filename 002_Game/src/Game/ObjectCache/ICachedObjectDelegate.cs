/*
 * Callback an object implements to be told through OnActivate that it has been activated.
 */
namespace Game.ObjectCache
{
    public interface ICachedObjectDelegate
    {
        void OnActivate();
    }
}
