/*
 * Device resolution grades in ascending order: SD, HD, UHD.
 */
namespace Game.LOD
{
    public enum DeviceResolutionGrade
    {
        SD,
        HD,
        UHD,
    }
}
