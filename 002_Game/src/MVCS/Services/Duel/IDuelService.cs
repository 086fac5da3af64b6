using System;
using Game.Core;

namespace MVCS.Services.Duel {
    /// <summary>
    /// The player's duel: whether a valid one is active, and rejoining it after a battle.
    /// </summary>
    public interface IDuelService {
        bool HasActive { get; }
        Holder Rejoin(Action onRejoinSuccess, BattleMechs.Client.ErrorCallback onRejoinFailed);
    }
}
