using strange.extensions.signal.impl;

namespace MVCS.Controller
{
    /// <summary>
    /// Carries the item whose full info popup is to be shown.
    /// </summary>
    public class ShowFullInfoPopupSignal : Signal<IUpgradableItem>
    {}
}
