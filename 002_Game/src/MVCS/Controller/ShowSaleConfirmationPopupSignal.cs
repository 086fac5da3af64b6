using strange.extensions.signal.impl;

namespace MVCS.Controller
{
    /// <summary>
    /// Carries how many of the items on sale to sell, for the confirmation popup.
    /// </summary>
    public class ShowSaleConfirmationPopupSignal : Signal<int>
    {}
}
