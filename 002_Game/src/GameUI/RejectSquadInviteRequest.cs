/*
 * Wraps the squad-invite rejection call in the retrying Request framework. The constructor stores
 * the squad id and rejection reason, and passes the callbacks, retry count and optional timeouts
 * to the base. DoRequest then hands the stored values and the base-supplied callbacks to the squad
 * manager.
 */
using BattleMechs.Client;
using Game.Core;
using BattleMechs.Client.Api.V1.Squads2;
using Game.Requests;
using Game.Requests.Core;
using Sirenix.OdinInspector;

namespace GameUI
{
    public class RejectSquadInviteRequest : Request<RejectSquadInviteRequest>
    {
        private string _squadId;
        private InviteRejectionReason _reason;

        public RejectSquadInviteRequest(
            string squadId, 
            InviteRejectionReason reason,
            OnSuccess onSuccess, 
            OnFailure onFailure,
            int retryCount,
            float[] timeouts = null)
            : base(onSuccess, onFailure, retryCount, timeouts) 
        {
            _squadId = squadId;
            _reason = reason;

        }

        /// <summary>
        /// Returns the holder from RejectInvite. Note that the reason goes after the two callbacks
        /// in that call.
        /// </summary>
        protected override Holder DoRequest(System.Action onSuccess, ErrorCallback onFailure)
        {
            return PlayerContext.SquadManager.RejectInvite(_squadId, onSuccess, onFailure, _reason);
        }
    }
}
