using strange.extensions.signal.impl;

namespace MVCS.Controller
{
    /// <summary>
    /// Carries the lottery container whose gacha screen is to be shown.
    /// </summary>
    public class ShowLotteryGachaSignal : Signal<LotteryContainerQualifiedId>
    {}
}
