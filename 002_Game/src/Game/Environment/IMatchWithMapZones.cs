/*
 * Marks a match that exposes a controller for its map zones.
 */
namespace Game.Environment
{
    public interface IMatchWithMapZones
    {
        IMapZonesController MapZonesController { get; }
    }
}
