/*
 * Sends protobuf-serialized requests to a hangar server as Photon custom operations and matches
 * each reply to its callbacks by a sequence number. Every Request call registers a RequestInfo in
 * _requests and restarts the timeout coroutine. It then sends at once, joins a hangar room first,
 * or fails straight away with 403. Requests that need a session wait for a matchmaking login, and
 * SendPendingRequests sends every unsent entry after that login or after a successful room join.
 * OperationResponseHandler removes the matched entry and runs its success or fail callback, while
 * ProcessTimeouts fails entries that stay too long with 408.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using BattleMechs.Client.Api.V1.MatchMaking;
using BattleMechs.Client.Message;
using ExitGames.Client.Photon;
using Game.Core;
using Game.Network;
using UnityEngine;

namespace BattleMechs.Client
{
    public partial class HangarClient
    {
        /// <summary>
        /// ProcessTimeouts compares request.ElapsedTime() against this value and fails any request
        /// above it with code 408.
        /// </summary>
        private const int _requestTimeout = 15000;
        /// <summary>
        /// Delay in seconds, passed to WaitForSeconds, between two timeout sweeps.
        /// </summary>
        private const float _timeoutCheckFrequency = 1.0f;
        private const int _prefferedServerIndex = -1;
        /// <summary>
        /// ValidServer rejects any server address ending in this suffix, which stops sending and
        /// also stops a new connect while still connected.
        /// </summary>
        private const string _gamePort = "5056";
        
        /// <summary>
        /// Built once as "hangar_&lt;platform&gt;_&lt;guid&gt;" and reused by both join paths, so
        /// later joins target the same room name.
        /// </summary>
        private string _roomName;

        /// <summary>
        /// Sorted by request number, so index order is oldest to newest. Entries leave on reply,
        /// timeout, Cancel, login failure or an immediate 403.
        /// </summary>
        private IDictionary<int, RequestInfo> _requests = new SortedDictionary<int, RequestInfo>();
        
        /// <summary>
        /// Interlocked.Increment runs before the first use, so the first request gets number 1.
        /// </summary>
        private int _requestSeqNumber;
        
        /// <summary>
        /// Only one sweep runs at a time, because each Request stops the previous coroutine before
        /// starting a new one.
        /// </summary>
        private Coroutine _timeoutCoroutine;

        private ProtoSerializer _serializer = new ProtoSerializer();

        /// <summary>
        /// HasHangarApiSession needs both this id and _isAuthorized. RenewSession clears the id, so
        /// the next session-bound request logs in again.
        /// </summary>
        private long? _hangarAPISessionId;
        private bool _isAuthorized;

        private Holder _autorizationHolder;

        public HangarClient()
        {
            // Receives every operation response. The handler filters out all but REQUEST replies.
            NetworkManager.OnOperationResponseEvent += OperationResponseHandler;
            
            RenewSession();
        }
        
        ~HangarClient()
        {
            NetworkManager.OnOperationResponseEvent -= OperationResponseHandler;
        }

        /// <summary>
        /// Set by ConnectToHangar and cleared when the join finishes. While it is true, new
        /// requests are neither failed nor trigger another connect, and they wait in _requests.
        /// </summary>
        private bool _connecting;

        public void RenewSession()
        {
            _hangarAPISessionId = null;
        }

        /// <summary>
        /// Wraps onSuccess so that the DATA parameter is deserialized into ResponseT, using an
        /// empty array when DATA is absent. A null onSuccess passes a null callback, so the reply
        /// is consumed without any call.
        /// </summary>
        public RequestHolder Request<ResponseT>(string requestId, object requestObj, Action<ResponseT> onSuccess, ErrorCallback onError, bool requireSession = false)
        {
            Action<OperationResponse> deserialiazeAndInvokeCallback = delegate(OperationResponse opResponse)
            {
                byte[] data = opResponse.Parameters.ContainsKey(ParameterCode.DATA) ? (byte[])opResponse.Parameters[ParameterCode.DATA] : new byte[0];
                object obj = Deserialize(typeof(ResponseT), data);

                onSuccess((ResponseT)obj);
            };

            return Request(requestId, requestObj, onSuccess != null ? deserialiazeAndInvokeCallback : null, onError, requireSession);
        }
        
        /// <summary>
        /// Same as the generic overload, but the reply payload is ignored.
        /// </summary>
        public RequestHolder Request(string requestId, object requestObj, Action onSuccess, ErrorCallback onError, bool requireSession = false)
        {
            Action<OperationResponse> invokeCallback = delegate(OperationResponse opResponse)
            {
                onSuccess();
            };

            return Request(requestId, requestObj, onSuccess != null ? invokeCallback : null, onError, requireSession);
        }

        /// <summary>
        /// After removal, a late reply finds no entry and is dropped, and no timeout fires for it.
        /// A request that was already sent is not recalled.
        /// </summary>
        public void Cancel(RequestInfo request)
        {
            if (_requests.ContainsKey(request.requestNumber))
                _requests.Remove(request.requestNumber);
        }

        private bool HasHangarApiSession
        {
            get
            {
                long? sessionId = _hangarAPISessionId;
                
                return sessionId != null && _isAuthorized; 
            }
        }

        private bool CanSendRequest
        {
            get
            {
                // For example, with PeerState.ConnectedToMaster and an empty squad id this is
                // false. CanMakeConnect is also false in that state, so Request fails with 403
                // unless a connect is in progress.
                return  !Player.clansDisabled &&
                        global::Game.Match.Match.instance == null &&
                        ValidServer &&
                        (PhotonNetwork.connectionStateDetailed == PeerState.Joined ||
                         (PhotonNetwork.connectionStateDetailed == PeerState.ConnectedToMaster && 
                          !string.IsNullOrEmpty(Player.squadId))) &&
                        NetworkManager.instance.state == NetworkManager.State.Idle;
            }
        }
        
        private bool ValidServer
        {
            get
            {
                var serverAddress = PhotonNetwork.ServerAddress;
                return serverAddress == null || !serverAddress.EndsWith(_gamePort);
            }
        }
        
        private bool CanMakeConnect
        {
            get
            {
                // Connecting is allowed only when idle, outside a match, not on a game-port server
                // and not ConnectedToMaster. Being fully disconnected always qualifies once those
                // hold.
                if(_connecting)
                    return false;
                
                if (NetworkManager.instance.state != NetworkManager.State.Idle) 
                    return false;
                
                if (Player.clansDisabled ||
                    global::Game.Match.Match.instance != null ||
                    PhotonNetwork.connectionStateDetailed == PeerState.ConnectedToMaster) 
                    return false;
                if (!PhotonNetwork.connected)
                    return true;
                return ValidServer;
            }
        }

        /// <summary>
        /// The entry is registered and timed before the send decision, so a request queued behind a
        /// connect still times out.
        /// </summary>
        private RequestHolder Request(string requestId, object requestObj, Action<OperationResponse> onSuccess, ErrorCallback onError, bool requireSession = false)
        {
            var data = requestObj != null ? Serialize(requestObj) : null;
            
            var requestNumber = Interlocked.Increment(ref _requestSeqNumber);
            
            var requestInfo = new RequestInfo(requestNumber, requestId, data, requireSession, onSuccess, onError);

            RequestHolder holder = new RequestHolder(this, requestInfo);
            
            _requests.Add(requestNumber, requestInfo);

            if (_timeoutCoroutine != null)
            {
                RestApiClient.MonoBehaviour.StopCoroutine(_timeoutCoroutine);
            }
            
            _timeoutCoroutine = RestApiClient.MonoBehaviour.StartCoroutine(ProcessTimeouts());

            // If a connect starts or is already running, the holder is returned and the request
            // waits for SendPendingRequests. Otherwise the failure callback runs synchronously and
            // null is returned.
            if (!CanSendRequest)
            {
                if (CanMakeConnect)
                {
                    ConnectToHangar();
                }
                else if (!_connecting)
                {
                    _requests.Remove(requestInfo.requestNumber);

                    requestInfo.failCallback(403, ResponseError.UNKNOWN, null);
                    
                    holder = null;
                }
                
                return holder;
            }

            CheckAuthorizationAndSendRequest(requestInfo);
            
            return holder;
        }

        private void ConnectToHangar()
        {
            // OnConnectionToHangarFinished clears this flag for every result.
            _connecting = true;
            if (string.IsNullOrEmpty(_roomName))
                _roomName = string.Format("{0}_{1}_{2}", "hangar", NetworkManager.instance.platform, Guid.NewGuid());
            
            NetworkManager.instance.JoinOrCreateRoom(_prefferedServerIndex, _roomName, -1, true, null, null, OnConnectionToHangarFinished);
        }

        private void ConntectToServer(string address, int port)
        {
            // Joins at an explicit address and port, using the same room name as ConnectToHangar.
            _connecting = false;
            
            if (string.IsNullOrEmpty(_roomName))
                _roomName = string.Format("{0}_{1}_{2}", "hangar", NetworkManager.instance.platform, Guid.NewGuid());
            
            NetworkManager.instance.JoinOrCreateRoom(address, port, _roomName, -1, true, null, null, _prefferedServerIndex, OnConnectionToHangarFinished);
            
        }
        
        private void ConntectToServerFailed()
        {
            _connecting = false;
        }

        private void CheckAuthorizationAndSendRequest(RequestInfo request)
        {
            // Requests that don't need a session, or that already have one, go straight to
            // SendRequest.
            bool requireHangarApiSession = request.RequireSession && !HasHangarApiSession;

            if (requireHangarApiSession)
            {
                // A successful login stores the session and resends every unsent entry, this one
                // included, since isSended is still false.
                Action<LoginMatchMakingResponse> onMatchMakingSessionLoginSuccess = delegate(LoginMatchMakingResponse responce)
                {
                    _isAuthorized = true;
                    _hangarAPISessionId = responce.MatchMakingSessionId;
                    SendPendingRequests();
                };

                // The watch stays stopped during the login. SendPendingRequests resets it before
                // the request is tried again.
                request.StopWatch();

                _autorizationHolder = RestApiClient.MatchMakingResource.Login(_hangarAPISessionId, onMatchMakingSessionLoginSuccess, (code, error, fault) =>
                {
                    _requests.Remove(request.requestNumber);

                    if (request.failCallback != null)
                        request.failCallback(code, error, fault);
                });

            }
            else
                SendRequest(request);
        }
        
        /// <summary>
        /// Builds the operation parameters from the request id, the number and, when present, the
        /// payload and the global session id. It sends them reliably, then clears the payload and
        /// marks the request as sent. The entry stays in _requests until a reply or a timeout.
        /// </summary>
        private void SendRequest(RequestInfo request)
        {
            var requestData = new Dictionary<byte, object>();
            
            requestData[ParameterCode.REQUEST_ID] = request.requestId;
            
            requestData[ParameterCode.REQUEST_NUMBER] = request.requestNumber;
            
            if (request.sendData != null)
                requestData[ParameterCode.DATA] = request.sendData;
            
            if (AbstractResource.SessionId != null)
                requestData[ParameterCode.SESSION_ID] = AbstractResource.SessionId;
            
            PhotonNetwork.networkingPeer.OpCustom(OperationCode.REQUEST, requestData, true);

            request.sendData = null;
            
            request.isSended = true;
        }
        
        private byte[] Serialize(object obj)
        {
            byte[] buff;
            using (var stream = new MemoryStream())
            {
                _serializer.Serialize(stream, obj);
                buff = stream.ToArray();
            }
            return buff;
        }
        
        private object Deserialize(Type type, byte[] data)
        {
            object result; 
            using (var stream = new MemoryStream(data))
            {
                result = _serializer.Deserialize(stream, null, type);
            }
            return result;
        }
        
        /// <summary>
        /// Returns the byte length of the DATA parameter, or 0 when it is absent.
        /// </summary>
        private int GetDataLength(Dictionary<byte, object> opParams)
        {
            return opParams.ContainsKey(ParameterCode.DATA) ? ((byte[])opParams[ParameterCode.DATA]).Length : 0; 
        }

        private void OperationResponseHandler(OperationResponse opResponse)
        {
            // This check runs before any filtering, so even an ignored response received while not
            // ready forces a new login for the next session-bound request.
            if(!PhotonNetwork.connectedAndReady)
                _isAuthorized = false;
            
            if (opResponse == null)
                return;

            if (opResponse.OperationCode == OperationCode.HELLO || opResponse.OperationCode == OperationCode.PING)
                return;

            if (opResponse.OperationCode != OperationCode.REQUEST)
                return;

            if(opResponse.Parameters == null ||
               !opResponse.Parameters.ContainsKey(ParameterCode.REQUEST_NUMBER) ||
               !opResponse.Parameters.ContainsKey(ParameterCode.REQUEST_ID))
                return;

            var respReqId =  (int)opResponse[ParameterCode.REQUEST_NUMBER];
            var requestId =  (string)opResponse[ParameterCode.REQUEST_ID];
            RequestInfo requestInfo;
            // Unknown numbers belong to cancelled or timed-out requests, or to another client, and
            // are ignored.
            if (!_requests.TryGetValue(respReqId, out requestInfo))
                return;
            // Removed before the callbacks run, so a callback can safely issue new requests.
            _requests.Remove(respReqId);

            ErrorMessage fault = null;
            // Stays UNKNOWN when the error reply has no DATA or an empty code.
            ResponseError errorCode = ResponseError.UNKNOWN;

            switch (opResponse.ReturnCode)
            {
                case (short)ErrorCode.OK:
                    if (requestInfo.successCallback != null)
                        requestInfo.successCallback(opResponse);
                    break;

                // Any non-OK return code reaches the fail callback unchanged as its first
                // argument.
                default:

                    if (opResponse.Parameters.ContainsKey(ParameterCode.DATA))
                    {
                        fault = (ErrorMessage)Deserialize(typeof (ErrorMessage), (byte[])opResponse[ParameterCode.DATA]);

                        // The code must match a ResponseError member name exactly; any other
                        // code leaves errorCode as UNKNOWN.
                        if (!string.IsNullOrEmpty(fault.code) && Enum.IsDefined(typeof (ResponseError), fault.code))
                            errorCode = (ResponseError)Enum.Parse(typeof (ResponseError), fault.code);
                    }

                    if (requestInfo.failCallback != null)
                        requestInfo.failCallback(opResponse.ReturnCode, errorCode, fault);
                    
                    break;
            }
        }
        
        private IEnumerator ProcessTimeouts()
        {
            // The loop ends once _requests is empty, and the next Request starts it again. The
            // first sweep runs immediately.
            while(_requests.Count > 0) 
            {
                // Expired entries are collected first and removed afterwards, because removing
                // from the dictionary while enumerating it would throw.
                List<RequestInfo> removals = new List<RequestInfo>();
                
                foreach(var request in _requests.Values) 
                {
                    if (request.ElapsedTime() > _requestTimeout)
                        removals.Add(request);
                }

                foreach (var request in removals)
                {
                    _requests.Remove(request.requestNumber);

                    request.failCallback(408, ResponseError.UNKNOWN, null);
                }

                yield return new WaitForSeconds(_timeoutCheckFrequency);
            }
        }
        
        private void SendPendingRequests()
        {
            if(_requests.Count == 0)
                return;

            // Each ElementAt call walks the values from the start. Walking downward means removing
            // the current entry does not shift the indices still to be visited.
            for (int i = _requests.Count - 1; i >= 0; i--)
            {
                var request = _requests.Values.ElementAt(i);
                
                if (request.isSended)
                    continue;

                request.ResetWatch();

                CheckAuthorizationAndSendRequest(request);
            }
        }
        
        private void OnConnectionToHangarFinished(NetworkManager.Result result)
        {
            // On failure nothing is resent, and waiting requests end through ProcessTimeouts.
            _connecting = false;
            
            if (result == NetworkManager.Result.Success)
            {
                SendPendingRequests();
            }
        }    
    }
}
