/*
 * Android device tiers that combine a low, mid or high performance level with an SD, HD or UHD
 * grade, nine values in all.
 */
namespace Game.LOD
{
    public enum AndroidDevicePerformance
    {
        Lowend,
        MidEnd,
        HighEnd,

        LowEndHD,
        MidEndHD,
        HighEndHD,

        LowEndUHD,
        MidEndUHD,
        HighEndUHD
    }
}
