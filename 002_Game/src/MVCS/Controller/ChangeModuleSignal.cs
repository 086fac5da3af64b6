using strange.extensions.signal.impl;

namespace MVCS.Controller
{
    /// <summary>
    /// Carries the robot's module slot whose module is to be changed.
    /// </summary>
    public class ChangeModuleSignal : Signal<EquipmentSlotInfo>
    {}
}
