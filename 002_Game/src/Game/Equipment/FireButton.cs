/*
 * Fire button positions, with NoButton and SlotIndex negative and the four corner buttons numbered
 * 0–3.
 */
namespace Game.Equipment
{
    public enum FireButton
    {
        NoButton = -2,
        SlotIndex = -1,
        BOTTOM_LEFT = 0,
        BOTTOM_RIGHT = 1,
        TOP_LEFT = 2,
        TOP_RIGHT = 3
    }
}
