/*
 * Predicate that decides whether an entry passes a FilteredTarget.
 */
using ZENRIVAN.Logs.Infrastructure;

namespace ZENRIVAN.Logs.DefaultImplementations
{
    public interface ILogsFilter
    {
        bool IsSuitable(LogInfo logInfo);
    }
}
