// Stands in for the maker's ZENRIVAN.Common library (absent): written from the callers in 007.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ZENRIVAN.Common.Unity
{
    /// <summary>
    /// Runs work on the main thread for other threads: actions and coroutines start in a coming
    /// frame's Update.
    /// </summary>
    public class CoroutineManager : SingletonBehavior<CoroutineManager>
    {
        readonly List<Action> _queue = new List<Action>();

        /// <summary>
        /// Queues the action; safe to call from any thread.
        /// </summary>
        public void Dispatch(Action action)
        {
            lock (_queue)
                _queue.Add(action);
        }

        public void StartCoroutineInMainThread(IEnumerator routine)
        {
            Dispatch(() => StartCoroutine(routine));
        }

        /// <summary>
        /// Runs what was queued before this frame, in order; a throwing action is logged and the
        /// rest still run.
        /// </summary>
        void Update()
        {
            Action[] actions;
            lock (_queue)
            {
                actions = _queue.ToArray();
                _queue.Clear();
            }

            foreach (var action in actions)
            {
                try
                {
                    action();
                }
                catch (Exception exception)
                {
                    Debug.LogException(exception);
                }
            }
        }
    }
}
