/*
 * Drops entries its filter rejects before the base target formats and flushes them.
 */
using System;
using System.Collections.Generic;
using ZENRIVAN.Logs.Infrastructure;

namespace ZENRIVAN.Logs.DefaultImplementations
{
    public abstract class FilteredTarget<T> : LogTarget<T>
    {
        public ILogsFilter LogsFilter { get; private set; }

        protected FilteredTarget(ITargetFormatter<T> formatter, ILogsFilter logsFilter) : base(formatter)
        {
            if (logsFilter == null)
                throw new ArgumentNullException("logsFilter");

            LogsFilter = logsFilter;
        }

        public override void Log(LogInfo logInfo)
        {
            if (!LogsFilter.IsSuitable(logInfo))
                return;

            base.Log(logInfo);
        }

        public override void Log(List<LogInfo> logInfos)
        {
            // Filters a copy because Logger hands one shared batch list to every auto-flush
            // target; removing from the end backwards keeps the remaining indices valid.
            var filtered = new List<LogInfo>(logInfos);
            for (var i = filtered.Count - 1; i >= 0; i--)
            {
                if (!LogsFilter.IsSuitable(filtered[i]))
                    filtered.RemoveAt(i);
            }

            // A batch whose entries were all rejected still reaches Flush as an empty list.
            base.Log(filtered);
        }
    }
}
