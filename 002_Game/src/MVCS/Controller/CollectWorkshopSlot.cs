using System.Collections.Generic;
using strange.extensions.signal.impl;

namespace MVCS.Controller
{
    /// <summary>
    /// Carries the workshop slots whose finished production is to be collected.
    /// </summary>
    public class CollectWorkshopSlot : Signal<List<int>>
    {}
}
