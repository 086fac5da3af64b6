/*
 * Contract for receiving an array of map zones to add.
 */
using Game.Core;

namespace Game.Environment
{
    public interface IMapZonesController
    {
        void AddZones(MapZone[] zones);
    }
}
