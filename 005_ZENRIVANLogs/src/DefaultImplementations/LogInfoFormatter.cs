using ZENRIVAN.Logs.Infrastructure;

namespace ZENRIVAN.Logs.DefaultImplementations
{
    /// <summary>
    /// It's default formatter for logInfos.
    /// Just returns logInfo instances as formated result.
    /// </summary>
    public class LogInfoFormatter : ITargetFormatter<LogInfo>
    {
        /// <summary>
        /// Returns the same instance, so targets read the entry's fields directly.
        /// </summary>
        public LogInfo FormatLogInfo(LogInfo logInfo)
        {
            return logInfo;
        }
    }
}
