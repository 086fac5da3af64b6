/*
 * Holds one log entry: level, tag bit mask, message and optional stack trace, set only by the
 * constructors. One constructor takes these values directly. The other builds an Error entry from
 * an exception and gathers the traces of its inner exceptions. ToString gives the one-line text
 * that file and string targets write.
 */
using System;
using System.Text;

namespace ZENRIVAN.Logs.Infrastructure
{
    public class LogInfo
    {
        /// <summary>
        /// The level is padded right-aligned to 8 characters and the mask is written in decimal, so
        /// Warning, 3 and "disk" give "[ Warning : 3] disk".
        /// </summary>
        protected const string ToStringFormat = "[{0,8} : {1}] {2}";

        #region Properties

        public LogLevel LogLevel { get; private set; }
        public uint TagsMask { get; private set; }
        public string Message { get; private set; }
        public string StackTrace { get; private set; }

        #endregion


        public LogInfo(LogLevel logLevel, string overrideMessage, uint tagsMask = 0, string stackTrace = null)
        {
            LogLevel = logLevel;
            Message = overrideMessage;
            TagsMask = tagsMask;
            StackTrace = stackTrace;
        }

        public LogInfo(Exception exception, string overrideExceptionMessage = null, uint tagsMask = 0)
        {
            LogLevel = LogLevel.Error;
            // An override replaces only the message; the trace still comes from the exception.
            Message = overrideExceptionMessage ?? exception.Message;
            TagsMask = tagsMask;

            // Starts with the outer stack trace, then adds each inner exception's message and
            // trace on lines of their own, outermost first.
            var builder = new StringBuilder(exception.StackTrace);

            for (Exception inner = exception.InnerException; inner != null; inner = inner.InnerException)
            {
                builder.AppendLine();
                builder.AppendLine(inner.Message);
                builder.Append(inner.StackTrace);
            }

            StackTrace = builder.ToString();
        }

        public override string ToString()
        {
            return string.Format(ToStringFormat, LogLevel, TagsMask, Message);
        }
    }
}
