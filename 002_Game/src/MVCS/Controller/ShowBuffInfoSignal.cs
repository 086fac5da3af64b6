using BattleMechs.Client.Message.Buff;
using strange.extensions.signal.impl;

namespace MVCS.Controller
{
    /// <summary>
    /// Carries the buff whose info popup to show.
    /// </summary>
    public class ShowBuffInfoSignal : Signal<BuffInfo>
    {}
}
