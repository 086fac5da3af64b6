/*
 * Deathmatch variant of NetworkMatch. It starts on team index 0. To connect, it asks the master
 * server manager for an address, then joins or creates the room for MatchId. Remote actors are
 * spawned on team.next, ignoring the team index that is sent.
 */
using Game.Core;
using Game.Network;
using Game.Team;

using UnityEngine;

namespace Game.Match
{
    public class DMMatch : NetworkMatch
    {
        public override MatchType matchType
        {
            get { return MatchType.DM; }
        }

        protected override void Start()
        {
            // The team is set before base.Start runs.
            team = TeamManager.GetTeamWithIndex(0);
            base.Start();
        }

        protected override void OnDestroy()
        {
            // Releases the holder returned by GetMasterServer when this match object is destroyed.
            _searchBestServerHolder.SafeRelease();
            base.OnDestroy();
        }

        protected override void Connect()
        {
            _searchBestServerHolder = ApplicationContext.MasterServerManager.GetMasterServer(OnGetMasterSuccess, OnGetMasterFailed);
        }

        private void OnGetMasterSuccess(string address, int port)
        {
            NetworkManager.instance.JoinOrCreateRoom(address, MatchId, -1, true, null, null, _actorNr, ConnectionFinished);
        }

        private void OnGetMasterFailed()
        {
            // On failure the manager is only marked dirty; no retry is made here.
            ApplicationContext.MasterServerManager.SetDirty();
        }

        [RPC]
        protected override void RemoteInstantiate(string actorId, int viewID, int teamIndex, Vector3 position, Quaternion rotation, byte[] instantiateData, byte[] instantiateData2, string pointName)
        {
            // The teamIndex and pointName arguments are not used; each remote actor takes the next
            // team.
            this.InstantiateRemoteActor(actorId, viewID, team.next, position, rotation, instantiateData, instantiateData2);
        }

        private Holder _searchBestServerHolder;
    }
}
