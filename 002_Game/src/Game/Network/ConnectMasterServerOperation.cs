/*
 * Connects to a given master server. StartOperation starts the base stopwatch, then calls
 * ConnectToMaster; a false return fails at once. Success comes only from an Authenticate response
 * with return code 0, and other successful responses are ignored. A nonzero code fails through the
 * base class, and no answer at all is left to the manager's timeout.
 */
using System;
using ExitGames.Client.Photon;

namespace Game.Network
{
    public class ConnectMasterServerOperation : PhotonOperation
    {
        string _masterServer;
        string _appID;
        string _gameVersion;
        int _port;

        public ConnectMasterServerOperation(string masterServerAddress, string appID, string gameVersion, int port,Action successCallback, Action failCallback)
            : base(successCallback, failCallback)
        {
            _masterServer = masterServerAddress;
            _appID = appID;
            _port = port;
            _gameVersion = gameVersion;
        }

        public override void StartOperation()
        {
            base.StartOperation();
            if (!PhotonNetwork.ConnectToMaster(_masterServer,_port,_appID,_gameVersion))
            {
                OnError();
            }
        }

        protected override void OnOperationSuccess(OperationResponse operationResponse)
        {
            switch (operationResponse.OperationCode)
            {
                case OperationCode.Authenticate:
                    OnSuccess();
                    break;
            }

        }

        public override string ToString()
        {
            // Log label: the base tag plus the server address.
            return string.Format("{0} gameServer:[{1}]",_logTag,_masterServer);
        }
    }
}
