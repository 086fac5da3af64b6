using System;
using Game.Core;

namespace MVCS.Services.Player {
    /// <summary>
    /// The player's squad: whether one is active, rejoining it after a battle, leaving it.
    /// </summary>
    public interface ISquadService {
        bool HasActive { get; }
        Holder Rejoin(Action onRejoinSuccess, BattleMechs.Client.ErrorCallback onRejoinFailed);
        void Leave();
    }
}
