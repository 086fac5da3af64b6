/*
 * Runs Photon operations one at a time. AddOperation starts an operation at once when none is
 * current and otherwise queues it. Both the success and fail events of the current operation
 * finish it and start the next queued one. As the peer listener, the manager forwards responses,
 * status changes and events only to the current operation. A coroutine checks the current
 * operation against its timeout once per second; on expiry it is detached first and then
 * force-finished.
 */
using ExitGames.Client.Photon;
using Game.Core;
using Game.Core.Types;
using Game.Network;
using GameUI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Network
{
    /// <summary>
    /// The manager compares ElapsedTime with TimeoutTime directly, so both must use one unit;
    /// PhotonOperation uses milliseconds.
    /// </summary>
    public interface IPhotonOperation
    {
        event System.Action SuccessCallback;
        event System.Action FailCallback;

        void StartOperation();
        void OnOperationResponse(OperationResponse operationResponse);
        void OnStatusChanged(StatusCode statusCode);
        void OnEvent(EventData photonEvent);
        void ForceFinish();

        long ElapsedTime();
        long TimeoutTime();
    }

    public class NetworkOperationManager : Controller, IPhotonPeerListener
    {
        [WRInject]
        public CoroutineRunner coroutineRunner;

        /// <summary>
        /// Seconds between timeout checks, so a 30000 ms timeout fires between 30 and 31 seconds
        /// after start.
        /// </summary>
        const float _timeoutCheckFrequency = 1f;

        public IPhotonOperation CurrentOperation { get; private set; }

        /// <summary>
        /// Pending operations in FIFO order; RemoveOperation can also take one out of the middle.
        /// </summary>
        QueueWithRemoving<IPhotonOperation> operationQueue;
        string _logTag;


        /// <summary>
        /// Must run before AddOperation, Contains or RemoveOperation, which use the queue created
        /// here.
        /// </summary>
        public override void Begin()
        {
            operationQueue = new QueueWithRemoving<IPhotonOperation>();
            _logTag = string.Format("[{0}]", (typeof(NetworkOperationManager)).Name);
        }

        public override void End()
        {
            // Queued operations are dropped without any callback; the current one is only
            // detached.
            operationQueue = null;
            FinishCurrentOperation();
        }

        public bool Contains(IPhotonOperation operation)
        {
            if (operation == null)
                return false;

            return operationQueue.Contains(operation) || CurrentOperation == operation;
        }

        /// <summary>
        /// A queued operation is dropped silently; the current one is finished as if it completed,
        /// and the next one starts, but its own callbacks are not raised.
        /// </summary>
        public void RemoveOperation(IPhotonOperation operation)
        {
            if (operation == null || !Contains(operation))
                return;

            if (operationQueue.Contains(operation))
                operationQueue.Remove(operation);
            else if (CurrentOperation == operation)
                OnOperationFinished();
        }

        /// <summary>
        /// Does not check for duplicates; the same operation can be queued twice.
        /// </summary>
        public void AddOperation(IPhotonOperation operation)
        {
            if (CurrentOperation == null)
            {
                StartOperation(operation);
            }
            else
            {
                operationQueue.Enqueue(operation);
            }
        }

        void OnOperationFinished()
        {
            FinishCurrentOperation();

            if (operationQueue.Count > 0)
            {
                StartOperation(operationQueue.Dequeue());
            }
        }

        void StartOperation(IPhotonOperation operation)
        {
            if (operation == null)
            {
                return;
            }
            // Subscribed before StartOperation because an operation may finish synchronously
            // inside it, as DisconnectPhotonOperation does when already disconnected.
            operation.FailCallback += OnOperationFinished;
            operation.SuccessCallback += OnOperationFinished;

            CurrentOperation = operation;

            // Stops any earlier checker so only one runs.
            if (_timeoutCoroutine != null)
                coroutineRunner.Stop(_timeoutCoroutine);

            CurrentOperation.StartOperation();

            // Started after the operation begins; if the operation already finished,
            // ProcessTimeouts sees no current operation and ends.
            _timeoutCoroutine = coroutineRunner.Start(ProcessTimeouts());
        }

        void FinishCurrentOperation()
        {
            if (CurrentOperation == null)
            {
                return;
            }

            // Unsubscribing means a late callback from a removed or timed-out operation cannot
            // finish whichever operation is current by then.
            CurrentOperation.FailCallback -= OnOperationFinished;
            CurrentOperation.SuccessCallback -= OnOperationFinished;
            CurrentOperation = null;

            if (_timeoutCoroutine != null)
            {
                coroutineRunner.Stop(_timeoutCoroutine);
                _timeoutCoroutine = null;
            }
        }

        public void DebugReturn(DebugLevel level, string message)
        {
        }

        public void OnOperationResponse(OperationResponse operationResponse)
        {
            if (CurrentOperation != null)
            {
                CurrentOperation.OnOperationResponse(operationResponse);
            }
        }

        public void OnStatusChanged(StatusCode statusCode)
        {
            if (CurrentOperation != null)
            {
                CurrentOperation.OnStatusChanged(statusCode);
            }
        }

        public void OnEvent(EventData photonEvent)
        {
            if (CurrentOperation != null)
            {
                CurrentOperation.OnEvent(photonEvent);
            }
        }

        private Coroutine _timeoutCoroutine;

        /// <summary>
        /// Checks immediately and then every second. On expiry the operation is detached and the
        /// next one started before ForceFinish, so its FailCallback reaches only its own
        /// subscribers and does not end the new current operation.
        /// </summary>
        private IEnumerator ProcessTimeouts()
        {            
            while (CurrentOperation != null)
            {
                if (CurrentOperation.ElapsedTime() >= CurrentOperation.TimeoutTime())
                {                    
                    IPhotonOperation op = CurrentOperation;
                    OnOperationFinished();
                    op.ForceFinish();
                }
                yield return new WaitForSeconds(_timeoutCheckFrequency);
            }
        }
    }

}
