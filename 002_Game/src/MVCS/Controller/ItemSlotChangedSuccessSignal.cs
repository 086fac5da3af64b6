using strange.extensions.signal.impl;

namespace MVCS.Controller
{
    /// <summary>
    /// Fired once an item bought into a slot has been added on the server.
    /// </summary>
    public class ItemSlotChangedSuccessSignal : Signal
    {}
}
