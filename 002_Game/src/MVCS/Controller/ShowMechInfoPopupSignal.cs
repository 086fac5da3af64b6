/*
 * A StrangeIoC signal type that carries a MechFullInfo payload to its listeners.
 */
using strange.extensions.signal.impl;

namespace MVCS.Controller
{
    public class ShowMechInfoPopupSignal : Signal<MechFullInfo>
    {}
}
