using System.Collections.Generic;
using strange.extensions.signal.impl;

namespace MVCS.Controller
{
    /// <summary>
    /// Carries the items to offer for sale in the sale popup.
    /// </summary>
    public class ShowSalePopupSignal : Signal<List<ISellableItem>>
    {}
}
