/*
 * Base for targets that turn each entry into a T with a formatter and hand the result to Flush,
 * which subclasses implement to store it. A single entry is formatted and flushed on its own. A
 * batch is formatted into a new list and flushed in one call, so the caller's list is never
 * changed.
 */
using System.Collections.Generic;

namespace ZENRIVAN.Logs.Infrastructure
{
    public abstract class LogTarget<T> : ILogTarget
    {
        public ITargetFormatter<T> Formatter { get; internal set; }

        protected LogTarget(ITargetFormatter<T> formatter)
        {
            if (formatter == null)
                throw new System.ArgumentNullException("formatter");

            Formatter = formatter;
        }

        public virtual void Log(List<LogInfo> logInfos)
        {
            var list = new List<T>(logInfos.Count);
            int count = logInfos.Count;
            for (int i = 0; i < count; i++)
            {
                var formatedLog = GetFormatedLog(logInfos[i]);
                list.Add(formatedLog);
            }

            Flush(list);
        }

        public virtual void Log(LogInfo logInfo)
        {
            Flush(GetFormatedLog(logInfo));
        }

        protected T GetFormatedLog(LogInfo logInfo)
        {
            return Formatter.FormatLogInfo(logInfo);
        }

        protected abstract void Flush(T formatedLog);
        protected abstract void Flush(List<T> formatedLogs);
        public abstract void Dispose();
    }
}
