/*
 * Base for operations run by NetworkOperationManager. It holds the success and fail events, a
 * stopwatch started by StartOperation and a timeout in milliseconds. OnOperationResponse sends
 * return code 0 to OnOperationSuccess and any other code to OnOperationFailed. By default these
 * raise SuccessCallback or FailCallback. Subclasses override these hooks and StartOperation,
 * calling base to start timing. ForceFinish raises FailCallback, which the manager uses on
 * timeout.
 */
using ExitGames.Client.Photon;
using System;
using System.Diagnostics;

namespace Game.Network
{
    public class PhotonOperation : IPhotonOperation
    {
        /// <summary>
        /// 30 seconds.
        /// </summary>
        public const long defaultTimeoutTime = 30000; //ms
        
        public event Action SuccessCallback;
        public event Action FailCallback;


        protected long _timeoutTime;
        private Stopwatch _stopwatch;

        protected string _logTag;

        public PhotonOperation(Action successCallback, Action failCallback, long timeoutTime = defaultTimeoutTime)
        {
            _timeoutTime = timeoutTime;

            // An empty delegate keeps each event non-null, so raising it needs no null check even
            // when the caller passed null.
            SuccessCallback += successCallback ?? delegate { };
            FailCallback += failCallback ?? delegate { };
            _stopwatch = new Stopwatch();
            _logTag = "[PhotonOperation] op:" + GetType().Name +" ";
        }

        public virtual void ForceFinish()
        {
            FailCallback();
        }

        protected virtual void OnSuccess()
        {
            SuccessCallback();
        }

        protected virtual void OnError()
        {
            FailCallback();
        }

        public virtual void StartOperation()
        {
            // Reset before Start so a restarted operation measures from zero; until
            // StartOperation, ElapsedTime reads 0.
            _stopwatch.Reset();
            _stopwatch.Start();
        }

        public virtual void OnOperationResponse(OperationResponse operationResponse)
        {
            switch (operationResponse.ReturnCode)
            {
                case 0:
                    OnOperationSuccess(operationResponse);
                    break;
                default:
                    OnOperationFailed(operationResponse);
                    break;
            }

        }

        protected virtual void OnOperationSuccess(OperationResponse operationResponse)
        {
            OnSuccess();
        }

        protected virtual void OnOperationFailed(OperationResponse operationResponse)
        {
            OnError();
        }

        public virtual void OnStatusChanged(StatusCode statusCode)
        {
        }

        public virtual void OnEvent(EventData photonEvent)
        {
        }


        /// <summary>
        /// Polled by the manager each second against TimeoutTime.
        /// </summary>
        public long ElapsedTime()
        {
            return _stopwatch.ElapsedMilliseconds;
        }

        public long TimeoutTime()
        {
            return _timeoutTime;
        }


        public override string ToString()
        {
            return _logTag;
        }
    }
}
