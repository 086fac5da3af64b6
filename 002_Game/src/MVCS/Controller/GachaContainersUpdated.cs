/*
 * Strange signal type that dispatches one string argument to its listeners.
 */
using strange.extensions.signal.impl;

namespace MVCS.Controller
{
    public class GachaContainersUpdated : Signal<string>
    {
    }
}
