/*
 * Log severity levels, ordered from Assert through Error and Warning to Log.
 */
namespace Game.Diagnostics
{
    public enum LogLevel
    {
        Assert,
        Error,
        Warning,
        Log
    }
}
