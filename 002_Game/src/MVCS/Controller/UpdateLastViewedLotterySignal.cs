using strange.extensions.signal.impl;

namespace MVCS.Controller
{
    /// <summary>
    /// Carries the id of the lottery container the player last viewed; empty when none is.
    /// </summary>
    public class UpdateLastViewedLotterySignal : Signal<string>
    {}
}
