/*
 * Plain record of one captured log entry: message, stack trace and Unity log type.
 */
using UnityEngine;

namespace Game.DebugUI
{
    public struct Log
    {
        public string Message;
        public string StackTrace;
        public LogType LogType;
    }
}
