/*
 * Base state machine for an asynchronous request. A provider assigns ProcessAction, ProcessRequest
 * runs it, and the work ends with Complete, optionally carrying an error, or with Cancel. Each
 * transition updates the IsInProgress, IsFinished and IsCanceled flags before raising the
 * Completed or Canceled event. Changing Priority raises PriorityChanged, which RequestQueue uses
 * to re-sort.
 */
using System;
using UnityEngine;

namespace ZENRIVAN.ResourceSystem.Infrastructure
{
    public abstract class ResourceRequest
    {

        public virtual event Action Completed;
        public virtual event Action Canceled;
        public virtual event Action<RequestPriority> PriorityChanged;

        public virtual OnProgress OnProgress { get; set; }
        public virtual Exception Error { get; private set; }

        private RequestPriority _priority;
        public virtual RequestPriority Priority
        {
            get { return _priority; }
            set
            {
                // Assigning the same priority is a no-op, so listeners are told only about real
                // changes.
                if (Priority == value)
                {
                    return;
                }
                _priority = value;
                OnPriorityChanged(_priority);
            }
        }
        
        public virtual bool IsCanceled { get; private set; }
        public virtual bool IsInProgress { get; protected set; }
        
        public virtual bool IsFinished { get; protected set; }

        /// <summary>
        /// Success needs both a finished request and no error; a request that was only canceled
        /// never sets IsFinished, so it is not a success.
        /// </summary>
        public virtual bool Success
        {
            get { return IsFinished && Error == null; }
        }

        public virtual bool HasErrors
        {
            get { return Error != null; }
        }

        internal System.Action ProcessAction { get; set; }

        protected ResourceRequest(OnProgress onProgress,  RequestPriority priority)
        {
            _priority = priority;
            OnProgress = onProgress;
	        
        }

        public virtual void ProcessRequest()
        {
            IsInProgress = true;
            // ProcessAction must be assigned before this call, because it is invoked without a
            // null check.
            ProcessAction();
        }

        public virtual void Cancel()
        {
            IsInProgress = false;
            IsCanceled = true;
            OnCancel();
        }

        internal virtual void Complete()
        {
            IsInProgress = false;
            IsFinished = true;
            OnComplete();
        }

        internal virtual void Complete(Exception error)
        {
            Error = error;
            Complete();
        }

        #region Protected methods

        protected virtual void OnComplete()
        {
            var completedHandler = Completed;
            if (completedHandler != null)
            {
                // Each Completed handler runs in its own try block, so one throwing handler is
                // logged and the remaining handlers still run.
                var handlers = completedHandler.GetInvocationList();
                foreach (Action handler in handlers)
                {
                    try
                    {
                        handler.Invoke();
                    }
                    catch (Exception exception)
                    {
                        Debug.LogError(string.Format("Error in handler '{0}' : {1}\n{2}", handler.Method.Name, exception.Message, exception.StackTrace));
                    }
                }
            }
        }

        protected virtual void OnCancel()
        {
            // Canceled handlers, unlike Completed ones, are not isolated: an exception from one
            // stops the rest and propagates to the caller of Cancel.
            var canceledHandler = Canceled;
            if (canceledHandler != null)
                canceledHandler();
        }

        protected virtual void OnPriorityChanged(RequestPriority priority)
        {
            var handler = PriorityChanged;
            if (handler != null)
                handler(priority);
        }

        #endregion

    }
}
