/*
 * Declares the logging calls, each marked Conditional, so the compiler removes call sites unless
 * the matching symbol is defined: UNITY_EDITOR for LogEditor and LOGS_INFO, LOGS_WARNING or
 * LOGS_ERROR for the three levels.
 */
using System.Diagnostics;

namespace Game.Logs
{
    public abstract class SubLogger
    {
        [Conditional ("UNITY_EDITOR")] public abstract void LogEditor (string message);
        [Conditional("LOGS_INFO")]public abstract void Log(string message);
        [Conditional("LOGS_INFO")]public abstract void LogFormat(string message, params object[] args);
        [Conditional("LOGS_WARNING")]public abstract void LogWarning(string message);
        [Conditional("LOGS_WARNING")]public abstract void LogWarningFormat(string message, params object[] args);
		[Conditional("LOGS_ERROR")]public abstract void LogError(string message);
        [Conditional("LOGS_ERROR")]public abstract void LogErrorFormat(string message, params object[] args);
    }
}
