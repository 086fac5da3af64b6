using strange.extensions.signal.impl;

namespace MVCS.Controller
{
    /// <summary>
    /// Carries the robot's weapon slot whose equipment is to be changed.
    /// </summary>
    public class ChangeEquipmentSignal : Signal<EquipmentSlotInfo>
    {}
}
