/*
 * Severity of an entry, from Debug up to Error.
 */
namespace ZENRIVAN.Logs.Infrastructure
{
    public enum LogLevel
    {
        Debug,
        Info,
        Warning,
        Error,
    }
}
