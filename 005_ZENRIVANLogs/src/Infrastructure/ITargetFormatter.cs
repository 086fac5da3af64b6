/*
 * Contract for turning a log entry into the type a target stores.
 */
namespace ZENRIVAN.Logs.Infrastructure
{
    public interface ITargetFormatter<out T>
    {
        T FormatLogInfo(LogInfo logInfo);
    }
}
