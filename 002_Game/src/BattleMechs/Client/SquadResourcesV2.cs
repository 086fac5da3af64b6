/*
 * Wraps each squad operation of the hangar service in one method. Each method fills the matching
 * request object from its arguments and hands it to ApplicationContext.HangarClient.Request with a
 * "squads-v2/..." path and the caller's callbacks. It returns the Holder that call gives back. No
 * state is kept between calls: the squad ID a caller passes is the only link between operations
 * such as Create, Invite, JoinMatchmaking and Leave. The last argument to Request is true for
 * Create, AcceptInvite, RejoinAfterBattle and RejectInvite, and false for every other call.
 */
using System;
using BattleMechs.Client.Api.V1.Squads2;
using Game.Core;

namespace BattleMechs.Client
{
    public class SquadResourcesV2 : AbstractResource
    {
        public SquadResourcesV2() : base("squad"){}

        /// <summary>
        /// Create, AcceptInvite and Get are the only calls whose success callback receives a
        /// response object; the rest take a plain Action. Here the fallback level travels as the
        /// request's Level and the reply arrives as a CreateSquadResponse.
        /// </summary>
        public Holder Create(int fallbackMatchmakingLevel, Action<CreateSquadResponse> onSuccess, ErrorCallback onError)
        {
            CreateSquadRequest request = new CreateSquadRequest
            {
                Level = fallbackMatchmakingLevel
            };
            return ApplicationContext.HangarClient.Request("squads-v2/create", request, onSuccess, onError, true);
        }

        /// <summary>
        /// Sends the squad to join along with the fallback level as Level, the same field Create
        /// and RejoinAfterBattle fill; success delivers a JoinSquadResponse.
        /// </summary>
        public Holder AcceptInvite(string squadID, int fallbackMatchmakingLevel, Action<JoinSquadResponse> onSuccess, ErrorCallback onError)
        {
            AcceptSquadInviteRequest request = new AcceptSquadInviteRequest()
            {
                SquadId = squadID,
                Level = fallbackMatchmakingLevel
            };

            return ApplicationContext.HangarClient.Request("squads-v2/accept-invite", request, onSuccess, onError, true);
        }

        /// <summary>
        /// Both callbacks default to null, so a caller can send the leave request without handling
        /// its outcome; no other method here has optional callbacks.
        /// </summary>
        public Holder Leave(string squadID, Action onSuccess = null, ErrorCallback onError = null)
        {
            LeaveSquadRequest request = new LeaveSquadRequest
            {
                SquadId = squadID
            };
            
            return ApplicationContext.HangarClient.Request("squads-v2/leave", request, onSuccess, onError, false);
        }

        /// <summary>
        /// playerID comes before squadID here, the reverse of CancelInvite, Kick and ChangeLeader.
        /// Both are strings, so swapped arguments still compile. The relation value is forwarded
        /// unchanged.
        /// </summary>
        public Holder Invite(string playerID, string squadID, Relation relation, Action onSuccess, ErrorCallback onError)
        {
            InviteSquadMemberRequest request = new InviteSquadMemberRequest
            {
                SquadId = squadID,
                PlayerId = playerID,
                Relation = relation
            };
            
            return ApplicationContext.HangarClient.Request("squads-v2/invite", request, onSuccess, onError, false);
        }
        
        /// <summary>
        /// Sends the squad ID together with the game ID and the fallback level, which goes out as
        /// Level.
        /// </summary>
        public Holder RejoinAfterBattle(string squadID, string gameId, int fallbackMatchmakingLevel, Action onSuccess, ErrorCallback onError)
        {
            RejoinSquadAfterBattleRequest request = new RejoinSquadAfterBattleRequest
            {
                SquadId = squadID,
                GameId = gameId,
                Level = fallbackMatchmakingLevel
            };
            
            return ApplicationContext.HangarClient.Request("squads-v2/rejoin-after-battle", request, onSuccess, onError, true);
        }

        /// <summary>
        /// The rejection reason comes last, after the callbacks, unlike every other method here,
        /// where the callbacks close the parameter list.
        /// </summary>
        public Holder RejectInvite(string squadID, Action onSuccess, ErrorCallback onError, InviteRejectionReason reason)
        {
            RejectSquadInviteRequest request = new RejectSquadInviteRequest
            {
                SquadId = squadID,
                Reason = reason
            };
            
            return ApplicationContext.HangarClient.Request("squads-v2/reject-invite", request, onSuccess, onError, true);
        }

        public Holder CancelInvite(string squadID, string playerId, Action onSuccess, ErrorCallback onError)
        {
            CancelSquadInviteRequest request = new CancelSquadInviteRequest
            {
                SquadId = squadID,
                PlayerId = playerId
            };
            
            return ApplicationContext.HangarClient.Request("squads-v2/cancel-invite", request, onSuccess, onError, false);
        }

        /// <summary>
        /// CancelInvite, Kick and ChangeLeader share the same (squadID, playerID) shape and differ
        /// only in request type and path, so a call to the wrong one still compiles.
        /// </summary>
        public Holder Kick(string squadID, string playerID, Action onSuccess, ErrorCallback onError)
        {
            KickSquadMemberRequest request = new KickSquadMemberRequest
            {
                SquadId = squadID,
                PlayerId = playerID
            };
            
            return ApplicationContext.HangarClient.Request("squads-v2/kick", request, onSuccess, onError, false);
        }

        public Holder ChangeLeader(string squadID, string playerID, Action onSuccess, ErrorCallback onError)
        {
            ChangeSquadLeaderRequest request = new ChangeSquadLeaderRequest
            {
                SquadId = squadID,
                PlayerId = playerID
            };
            
            return ApplicationContext.HangarClient.Request("squads-v2/change-leader", request, onSuccess, onError, false);
        }

        /// <summary>
        /// Fetches one squad by ID; the result arrives as a GetSquadResponse in onSuccess.
        /// </summary>
        public Holder Get(string squadID, Action<GetSquadResponse> onSuccess, ErrorCallback onError)
        {
            GetSquadRequest request = new GetSquadRequest
            {
                SquadId = squadID
            };
            
            return ApplicationContext.HangarClient.Request("squads-v2/get", request, onSuccess, onError, false);
        }

        /// <summary>
        /// JoinMatchmaking and LeaveMatchmaking each send only the squad ID; the caller decides
        /// which one applies.
        /// </summary>
        public Holder JoinMatchmaking(string squadID, Action onSuccess, ErrorCallback onError)
        {
            JoinSquadMatchmakingRequest request = new JoinSquadMatchmakingRequest
            {
                SquadId = squadID
            };
            
            return ApplicationContext.HangarClient.Request("squads-v2/join-matchmaking", request, onSuccess, onError, false);
        }
        
        public Holder LeaveMatchmaking(string squadID, Action onSuccess, ErrorCallback onError)
        {
            LeaveSquadMatchmakingRequest request = new LeaveSquadMatchmakingRequest
            {
                SquadId = squadID
            };
            
            return ApplicationContext.HangarClient.Request("squads-v2/leave-matchmaking", request, onSuccess, onError, false);
        }
    }
}
