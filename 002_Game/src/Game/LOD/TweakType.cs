/*
 * Kind of quality tweak, matched either by GPU and resolution or by device name.
 */
namespace Game.LOD
{
    public enum TweakType
    {
        GPUAndResolution,
        DeviceName
    }
}
