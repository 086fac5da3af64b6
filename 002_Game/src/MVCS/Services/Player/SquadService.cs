/*
 * Exposes whether a squad is active and passes rejoin and leave requests straight to the squad
 * manager behind ISquadService.
 */
using System;
using Game.Core;

namespace MVCS.Services.Player {

    public class SquadService : ISquadService {

        public SquadService()
        { }

        public bool HasActive {
            get {
                return SquadManager.HasActiveSquad;
            }
        }

        public Holder Rejoin(Action onRejoinSuccess, BattleMechs.Client.ErrorCallback onRejoinFailed)
        {
            return PlayerContext.SquadManager.RejoinAfterBattle(onRejoinSuccess, onRejoinFailed);
        }

        public void Leave()
        {
            PlayerContext.SquadManager.Leave();
        }
    }
}
