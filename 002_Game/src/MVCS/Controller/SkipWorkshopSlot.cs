using RSG;
using strange.extensions.signal.impl;

namespace MVCS.Controller
{
    /// <summary>
    /// Skips a workshop slot's production timer: the slot, and the promise settled once done.
    /// </summary>
    public class SkipWorkshopSlot : Signal<int, Promise>
    {}
}
