/*
 * Measures how many operations are reported in each period and maps that count to a loading level.
 * Callers add to a counter with IncreaseOperationsCount. A worker thread wakes every
 * UpdatePeriodDuration ms, takes and resets the counter, picks a level from the threshold table,
 * and raises LoadingLevelChanged only when the level differs from the current one. Dispose pulses
 * the worker so it makes one last pass and leaves, and no event is raised after disposal.
 */
using System;
using System.Threading;

namespace ZENRIVAN.Logs.Utils
{
    public class LoadingNotifier : IDisposable
    {
        /// <summary>
        /// Period in ms, read at the start of each wait.
        /// </summary>
        public int UpdatePeriodDuration { get; set; }

        /// <summary>
        /// Raised on the notifier's worker thread.
        /// </summary>
        public event Action<LoadingLevel> LoadingLevelChanged;

        /// <summary>
        /// Upper bounds for Low to High, in that order; a count above the last bound gives
        /// Critical.
        /// </summary>
        readonly int[] _loadingThresholds = new[]{5, 10, 30, 100};

        public LoadingLevel CurrentLoadingLevel { get; private set; }

        readonly Thread _workerThread;

        /// <summary>
        /// Operations since the worker's last pass; the worker resets it each period.
        /// </summary>
        uint _operationsCount;

        bool _disposed;


        /// <param name="loadingLevelUpdatePeriodUpdatePeriodDuration">Duration of update in ms. Should have same value with <see cref="Logger.FlushAtAge"/></param>
        /// <param name="lowThreshold">The High point of threshold in ops.</param>
        public LoadingNotifier(int loadingLevelUpdatePeriodUpdatePeriodDuration = 3000, int lowThreshold = 5, int normalThreshold = 10, int mediumThreshold = 30, int highThreshold = 100 )
        {
            UpdatePeriodDuration = loadingLevelUpdatePeriodUpdatePeriodDuration;

            // Bounds are set from Low upwards, so each check compares against a lower bound that
            // already holds its new value.
            SetThresholdUpperRange(LoadingLevel.Low, lowThreshold);
            SetThresholdUpperRange(LoadingLevel.Normal, normalThreshold);
            SetThresholdUpperRange(LoadingLevel.Medium, mediumThreshold);
            SetThresholdUpperRange(LoadingLevel.High, highThreshold);

            _workerThread = new Thread(RunWorkerThread);
            _workerThread.Start();
        }

        public void IncreaseOperationsCount(uint count = 1)
        {
            _operationsCount += count;
        }

        public void SetThresholdUpperRange(LoadingLevel level, int threshold)
        {
            // A bound must be at least the one below it, and equal bounds pass: with Low at 5,
            // setting Normal to 4 throws, while setting it to 5 works.
            if (level > LoadingLevel.Low)
            {
                var priorLevel = level - 1;
                var priorLevelValue = this._loadingThresholds[(int)priorLevel];
                if (priorLevelValue > threshold)
                {
                    string message =
                        string.Format("Error trying set [{0}] to '{1}' then previous level [{2}] is '{3}'. Upper range should be greater than at the previous level.",level, threshold, (int)priorLevel, priorLevelValue);

                    throw new ArgumentOutOfRangeException("threshold", message);
                }
            }

            this._loadingThresholds[(int)level] = threshold;
        }

        void RunWorkerThread()
        {
            do
            {
                lock (_workerThread)
                {
                    // Ends after UpdatePeriodDuration ms or when Dispose pulses.
                    Monitor.Wait(_workerThread, UpdatePeriodDuration);
                }

                // With the default bounds 5, 10, 30 and 100, 12 operations exceed 5 and 10 and fit
                // under 30, which gives index 2, Medium. 150 operations fit no bound, so the level
                // stays Critical.
                var lvl = LoadingLevel.Critical;
                var opsCount = _operationsCount;
                _operationsCount = 0;

                var cnt = this._loadingThresholds.Length;
                for (int i = 0; i < cnt; i++)
                {
                    if (opsCount <= _loadingThresholds[i])
                    {
                        lvl = (LoadingLevel)i;
                        break;
                    }
                }

                if(lvl != CurrentLoadingLevel)
                    OnLoadingLevelChanged(lvl);

            } while (!_disposed);
        }

        void OnLoadingLevelChanged(LoadingLevel loadingLevel)
        {
            // No handler runs after Dispose, even on the final pass.
            if (_disposed) return;

            CurrentLoadingLevel = loadingLevel;
            var handler = LoadingLevelChanged;
            if (handler != null)
                handler(loadingLevel);
        }

        public void Dispose()
        {
            _disposed = true;
            lock (_workerThread)
                Monitor.Pulse(_workerThread);
        }

        /// <summary>
        /// The values double as indices into the threshold table; Critical has no entry there and
        /// is the fallback.
        /// </summary>
        public enum LoadingLevel
        {
            Low = 0,
            Normal,
            Medium,
            High,
            Critical
        }
    }
}
