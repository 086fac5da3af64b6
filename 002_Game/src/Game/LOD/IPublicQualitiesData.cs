/*
 * Quality settings data: a minimum and maximum FPS, a cooldown between quality switches, the list
 * of serializable quality settings and the client properties.
 */
using Game.Mutator;
using System.Collections.Generic;

namespace Game.LOD
{
    public interface IPublicQualitiesData
    {
        float                   MinFps               { get; }
        float                   MaxFps               { get; }
        float                   QualitySwitchCooldown{ get; }
        List<SerializableQuality> Settings             { get; }
        ClientProps             ClientProps          { get; }
    }
}
