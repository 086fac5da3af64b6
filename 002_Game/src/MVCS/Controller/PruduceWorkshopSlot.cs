using MVCS.Model;
using RSG;
using strange.extensions.signal.impl;

namespace MVCS.Controller
{
    /// <summary>
    /// Starts production in a workshop slot: the slot, the component whose selected pack is made,
    /// and the promise settled once the server has answered.
    /// </summary>
    public class PruduceWorkshopSlot : Signal<int, WorkshopComponentData, Promise>
    {}
}
