/*
 * Formats an entry as its one-line ToString text for string targets.
 */
using ZENRIVAN.Logs.Infrastructure;

namespace ZENRIVAN.Logs.DefaultImplementations
{
    public class StringFormatter : ITargetFormatter<string>
    {
        public string FormatLogInfo(LogInfo logInfo)
        {
            return logInfo.ToString();
        }
    }
}
