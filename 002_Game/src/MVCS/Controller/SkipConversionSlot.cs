using RSG;
using strange.extensions.signal.impl;

namespace MVCS.Controller
{
    /// <summary>
    /// Skips a conversion slot's timer: the slot, and the promise settled once done.
    /// </summary>
    public class SkipConversionSlot : Signal<int, Promise>
    {}
}
