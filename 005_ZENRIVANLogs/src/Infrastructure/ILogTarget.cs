/*
 * Contract for a disposable destination that accepts single entries and batches.
 */
using System.Collections.Generic;

namespace ZENRIVAN.Logs.Infrastructure
{
    public interface ILogTarget : System.IDisposable
    {
        void Log(List<LogInfo> logInfos);
        void Log(LogInfo logInfos);
    }
}
