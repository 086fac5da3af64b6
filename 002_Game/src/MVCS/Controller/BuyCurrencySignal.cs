using strange.extensions.signal.impl;

namespace MVCS.Controller
{
    /// <summary>
    /// Asks to top up a currency the player lacks; carries the currency and where it was asked
    /// from.
    /// </summary>
    public class BuyCurrencySignal : Signal<Price.CurrencyType, string>
    {}
}
