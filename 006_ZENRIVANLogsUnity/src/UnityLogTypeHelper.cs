/*
 * Maps a LogLevel to a Unity LogType by array position, so the first two levels both appear as
 * plain Log. Values outside 0 to 3 throw IndexOutOfRangeException.
 */
using ZENRIVAN.Logs.Infrastructure;
using UnityEngine;

namespace ZENRIVAN.Logs.Unity
{
    public static class UnityLogTypeHelper
    {
        // indexed by LogLevel value
        private static readonly LogType[] LogLevelMap = { LogType.Log, LogType.Log, LogType.Warning, LogType.Error };
        public static LogType GetUnityLogType(LogLevel logLevel)
        {
            return LogLevelMap[(int)logLevel];
        }
    }
}
