/*
 * Disconnects the client. If the peer is already disconnected, it succeeds immediately without
 * starting the stopwatch. Otherwise it starts timing and calls Disconnect, then succeeds on the
 * first status change whose detailed state is PeerCreated or Disconnected. Operation responses are
 * ignored, so only a timeout can make it fail.
 */
using ExitGames.Client.Photon;
using System;

namespace Game.Network
{
    public class DisconnectPhotonOperation : PhotonOperation
    {

        public DisconnectPhotonOperation(Action successCallback, Action failCallback)
            : base(successCallback, failCallback)
        {
        }

        public override void StartOperation()
        {
            if (PhotonNetwork.networkingPeer.PeerState == PeerStateValue.Disconnected)
            {
                OnSuccess();
                return;
            }
            base.StartOperation();
            PhotonNetwork.Disconnect();
        }


        public override void OnStatusChanged(StatusCode statusCode)
        {
            base.OnStatusChanged(statusCode);
            switch (PhotonNetwork.connectionStateDetailed)
            {
                case PeerState.PeerCreated:
                case PeerState.Disconnected:
                    OnSuccess();
                    break;
            }             
        }


        /// <summary>
        /// Empty overrides keep responses from finishing this operation either way.
        /// </summary>
        protected override void OnOperationSuccess(OperationResponse operationResponse)
        {
        }

        protected override void OnOperationFailed(OperationResponse operationResponse)
        {
        }
    }
}
