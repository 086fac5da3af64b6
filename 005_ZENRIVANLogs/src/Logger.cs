/*
 * Collects log entries from any thread and delivers them to two kinds of targets: instant targets
 * get each entry on the calling thread, while auto-flush targets get batches. Log queues each
 * entry and counts it; when a count, age or text-size limit is reached it signals a worker thread,
 * which also wakes on its own every FlushAtAge ms. The worker drains the queue into a reused list
 * and passes it to each auto-flush target. Locks on the queue, the target lists and the worker
 * thread object guard this shared state, and Dispose stops the worker, sends the rest and disposes
 * every target.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using ZENRIVAN.Logs.Infrastructure;
using ZENRIVAN.Logs.Utils;

namespace ZENRIVAN.Logs
{
    /// <summary>
    /// The main logging class provides tools described at root namespace documentation.
    /// </summary>
    public class Logger
    {
        public const int FlushAtAgeDefaultValue = 60000;
        public const int FlushAtCountDefaultValue = 30;
        public const int FlushAtStringSizeDefaultValue = 512000;

        /// <summary>
        /// IsFlushNecessary reads these limits each time an entry is queued; FlushAtAge, in ms, is
        /// also the worker's longest wait and is read again at each wait.
        /// </summary>
        public int FlushAtAge { get; set; }
        public int FlushAtCount { get; set; }
        public int FlushAtStrSize { get; set; }

        /// <summary>
        /// Receives one operation for each queued entry and runs its own thread.
        /// </summary>
        public LoadingNotifier LoadingNotifier { get; private set; }

        readonly Thread _workerThread;
        readonly Queue<LogInfo> _queue;
        /// <summary>
        /// Batch buffer reused by FlushRequest; the same list is handed to every auto-flush target
        /// and then cleared.
        /// </summary>
        readonly List<LogInfo> _flushQueue;
        readonly List<ILogTarget> _instantTargets;
        readonly List<ILogTarget> _autoFlushTargets;
        readonly object _targetsLock = new object();

        /// <summary>
        /// Tick count in ms at the last flush; _count and _strSize hold the entries and characters
        /// queued since then.
        /// </summary>
        int _lastFlush;
        int _count;
        int _strSize;

        /// <summary>
        /// Flush request flag, read and written only while holding the lock on _workerThread, so a
        /// request made before the worker starts waiting is not lost.
        /// </summary>
        bool _flushNecessary;
        bool _disposed;


        /// <param name="flushAtAge">Automatical flushing at specified old of last log</param>
        /// <param name="flushAtCount">Automatical flushing at specified count of logs</param>
        /// <param name="flushAtStrSize">Automatical flushing at specified strings size</param>
        public Logger(int flushAtAge = FlushAtAgeDefaultValue, int flushAtCount = FlushAtCountDefaultValue, int flushAtStrSize = FlushAtStringSizeDefaultValue)
        {
            FlushAtAge = flushAtAge;
            FlushAtCount = flushAtCount;
            FlushAtStrSize = flushAtStrSize;

            _lastFlush = Environment.TickCount;
            _instantTargets = new List<ILogTarget>(5);
            _autoFlushTargets = new List<ILogTarget>(5);
            // Room for twice the count limit, which is 60 entries with the defaults.
            _queue = new Queue<LogInfo>(FlushAtCount * 2);
            _flushQueue = new List<LogInfo>(FlushAtCount * 2);

            LoadingNotifier = new LoadingNotifier();


            // start worker thread
            _workerThread = new Thread(RunWorkerThread);
            // A new Thread is a foreground thread, so it keeps the process alive until Dispose
            // ends its loop.
            _workerThread.Start();
        }

        public void Log(LogInfo logInfo)
        {
            // Entries logged after Dispose are dropped.
            if (_disposed) return;

            lock (_targetsLock)
            {
                for (int i = 0, count = _instantTargets.Count; i < count; i++)
                {
                    _instantTargets[i].Log(logInfo);
                }
            }

            // Instant targets have already written the entry, but it is still queued for the
            // auto-flush targets.
            EnqueueLog(logInfo);
        }

        public void AddTarget(ILogTarget target, bool instantFlush = false)
        {
            if (target == null)
                throw new ArgumentNullException("target");

            // Taking the queue lock first stops entries from being queued or flushed while a new
            // instant target replays them, and the nested lock on the same object is reentrant.
            // Only entries not yet flushed are replayed.
            lock (_queue)
            lock (_targetsLock)
            {
                if (instantFlush)
                {
                    // for next logs
                    _instantTargets.Add(target);
                    
                    // for old keep data
                    lock (_queue)
                    {
                        if (_queue.Count == 0) return;

                        foreach (var logInfo in _queue)
                        {
                            target.Log(logInfo);
                        }
                    }
                }
                else
                {
                    _autoFlushTargets.Add(target);
                }
            }
        }

        public void RemoveTarget(ILogTarget target, bool disposeTarget = true)
        {
            lock (_targetsLock)
            {
                // The auto-flush list is searched first, then the instant list. Disposal happens
                // outside the lock and also when the target was in neither list.
                if (!_autoFlushTargets.Remove(target))
                    _instantTargets.Remove(target);
            }

            if(disposeTarget)
                target.Dispose();
        }

        /// <summary>
        /// Returns at once; the flush runs later on the worker thread.
        /// </summary>
        public void InvokeFlush()
        {
            lock (_workerThread)
            {
                _flushNecessary = true;
                Monitor.Pulse(_workerThread);
            }
        }

        /// <summary>
        /// Does flush in this thread
        /// </summary>
        public void Flush()
        {
            // Holds the queue lock while targets write, so concurrent Log calls wait in EnqueueLog
            // until the batch is delivered. The counters and age are reset even when nothing is
            // queued.
            lock (_queue)
            {
                _count = 0;
                _strSize = 0;
                _lastFlush = Environment.TickCount;

                if (_queue.Count == 0) return;

                var queue = new List<LogInfo>();

                while (_queue.Count > 0)
                    queue.Add(_queue.Dequeue());

                lock (_targetsLock)
                {
                    for (int i = 0, count = _autoFlushTargets.Count; i < count; i++)
                    {
                        _autoFlushTargets[i].Log(queue);
                    }
                }

                queue.Clear();
            }
        }

        void EnqueueLog(LogInfo logInfo)
        {
            lock (_queue)
            {
                LoadingNotifier.IncreaseOperationsCount();
                _queue.Enqueue(logInfo);

                _count++;
                // The size counts only message and stack trace characters.
                _strSize += logInfo.Message.Length;

                if (!string.IsNullOrEmpty(logInfo.StackTrace))
                    _strSize += logInfo.StackTrace.Length;

                // Runs with the queue lock held; InvokeFlush only pulses the worker, so the flush
                // itself waits until this lock is released.
                if (IsFlushNecessary())
                    InvokeFlush();
            }
        }

        bool IsFlushNecessary()
        {
            // With the defaults, the 30th entry since the last flush, 60000 ms since it, or 512000
            // queued characters trigger a flush, but only if an auto-flush target exists;
            // otherwise entries wait for the worker's timed pass.
            return (_count >= FlushAtCount || (Environment.TickCount - _lastFlush) >= FlushAtAge || _strSize >= FlushAtStrSize) && _autoFlushTargets.Count > 0;
        }

        void RunWorkerThread()
        {
            do
            {
                //flush timer
                lock (_workerThread)
                {
                    // if we don't have flush request
                    if (!_flushNecessary)
                    {
                        Monitor.Wait(_workerThread, FlushAtAge);
                    }
                    _flushNecessary = false;
                }
                // do flush
                FlushRequest();

            } while (!_disposed);
        }

        /// <summary>
        /// Runs on the worker thread, and from Dispose only after the worker has ended, so the
        /// shared _flushQueue is not used by two threads at once.
        /// </summary>
        void FlushRequest()
        {
            lock (_queue)
            {
                _count = 0;
                _strSize = 0;
                _lastFlush = Environment.TickCount;

                if (_queue.Count == 0) return;

                while (_queue.Count > 0)
                {
                    _flushQueue.Add(_queue.Dequeue());
                }
            }

            // Targets are called after the queue lock is released, so logging threads can keep
            // queueing while targets write.
            lock (_targetsLock)
            {
                for (int i = 0, count = _autoFlushTargets.Count; i < count; i++)
                {
                    _autoFlushTargets[i].Log(_flushQueue);
                }
            }

            _flushQueue.Clear();
        }

        public void Dispose()
        {
            _disposed = true;

            LoadingNotifier.Dispose();

            // Wakes the worker so it sends a last batch, sees the disposed flag and leaves, then
            // sends what is still queued.
            lock (_workerThread)
            {
                _flushNecessary = true;
                Monitor.Pulse(_workerThread);
            }

            // Join waits for the worker's last pass; the FlushRequest that follows delivers
            // entries queued during that pass.
            _workerThread.Join();
            FlushRequest();

            // Disposes the targets in both lists, after the last batch has been sent.
            int count = _autoFlushTargets.Count;
            for (int i = 0; i < count; i++)
            {
                _autoFlushTargets[i].Dispose();
            }

            count = _instantTargets.Count;
            for (int i = 0; i < count; i++)
            {
                _instantTargets[i].Dispose();
            }
        }
    }
}
