/*
 * Log target that writes each LogInfo to Unity's console through Debug.unityLogger, choosing the
 * console log type from the entry's level via UnityLogTypeHelper. Batches are written one entry at
 * a time in list order.
 */
using ZENRIVAN.Logs.Infrastructure;
using ZENRIVAN.Logs.DefaultImplementations;
using System.Collections.Generic;
using UnityEngine;

namespace ZENRIVAN.Logs.Unity
{
    public class UnityConsoleTarget : LogTarget<LogInfo>
    {
        public UnityConsoleTarget() : base(new LogInfoFormatter()) { }

        protected override void Flush(LogInfo formatedLog)
        {
            // The console text comes from LogInfo.ToString.
            Debug.unityLogger.Log(UnityLogTypeHelper.GetUnityLogType(formatedLog.LogLevel), formatedLog.ToString());
        }

        protected override void Flush(System.Collections.Generic.List<LogInfo> formatedLogs)
        {
            int count = formatedLogs.Count;

            for (int i = 0; i < count; i++)
            {
                Flush(formatedLogs[i]);
            }
        }

        /// <summary>
        /// The class holds no resources, so disposal does nothing.
        /// </summary>
        public override void Dispose()
        {
        }
    }
}
