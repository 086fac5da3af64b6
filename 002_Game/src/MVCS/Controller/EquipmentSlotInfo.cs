namespace MVCS.Controller
{
    /// <summary>
    /// A robot's slot to change: the robot (null for the one selected in the garage) and the slot.
    /// </summary>
    public class EquipmentSlotInfo
    {
        public MechFullInfo Mech;
        public int SlotId;
    }
}
