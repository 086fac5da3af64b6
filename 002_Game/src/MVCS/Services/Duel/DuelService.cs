/*
 * Exposes the duel state and the post-battle rejoin through IDuelService, passing both calls on to
 * the duel manager.
 */
using System;
using Game.Core;

namespace MVCS.Services.Duel {

    public class DuelService : IDuelService {

        public DuelService()
        { }

        public bool HasActive {
            get {
                return DuelManager.HasValidDuel;
            }
        }

        public Holder Rejoin(Action onRejoinSuccess, BattleMechs.Client.ErrorCallback onRejoinFailed)
        {
            // Passes both callbacks to the manager and returns its Holder unchanged.
            return PlayerContext.DuelManager.RejoinAfterBattle(onRejoinSuccess, onRejoinFailed);
        }
    }

}
