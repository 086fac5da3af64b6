/*
 * Static logging front end over one shared Logger. Initialize creates the logger, or retunes its
 * thresholds if it already exists, and hooks Unity's log event. The level-named overloads all feed
 * Log, which filters by Disabled and LogsSeverity, builds the text and hands a LogInfo to the
 * logger. DisposeLogger unhooks the event and releases the logger. Initialize must run before
 * AddTarget, RemoveTarget, Flush or any logging call that passes the filters, because these use
 * the logger without a null check. Every public method is Conditional, so calls compile away
 * unless a matching LOGS_* symbol is defined where they are written.
 */
using System;
using System.Diagnostics;
using ZENRIVAN.Logs.Infrastructure;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace ZENRIVAN.Logs.Unity
{
    public class LogManager
    {
		/// <summary>
		/// Hook that receives the message text, or exception.Message, just before a LogInfo is
		/// built; its return value replaces the text.
		/// </summary>
		public delegate string FormatLogMessage(string logMessage);

		/// <summary>
		/// Checked first in Log, so setting it drops every LogManager and TaggedLogManager entry,
		/// exceptions included. Unity exceptions caught by the log callback still get through.
		/// </summary>
		public static bool Disabled { get; set; } = false;
        public static LogLevel LogsSeverity
        {
            get => _logsSeverity;
            set => _logsSeverity = value;
        }

        /// <summary>
        /// Null until Initialize has created the logger, and null again after DisposeLogger.
        /// </summary>
        public static Utils.LoadingNotifier LoggerLoadingNotifier => _logger?.LoadingNotifier;

        public static FormatLogMessage LogMessageFormatter { get; set; } = null;

        internal const string LOGS_DEBUG = "LOGS_DEBUG";
        internal const string LOGS_INFO = "LOGS_INFO";
        internal const string LOGS_WARNING = "LOGS_WARNING";
        internal const string LOGS_ERROR = "LOGS_ERROR";
        private const int SkipFrames = 2;

        /// <summary>
        /// Log drops any level that compares below this value.
        /// </summary>
        private static LogLevel _logsSeverity = LogLevel.Debug;
        private static Logger _logger;
        /// <summary>
        /// Only DisposeLogger takes this lock, so two concurrent disposals release the logger once.
        /// </summary>
        private static readonly object _lock = new object();
        
		[Conditional(LOGS_DEBUG), Conditional(LOGS_INFO), Conditional(LOGS_WARNING), Conditional(LOGS_ERROR)]
        public static void Initialize(int flushAtAge = 60000, int flushAtCount = 30, int flushAtStrSize = 512000,
        FormatLogMessage logMessageFormatter = null)
		{
            // This assignment runs on every call, so calling again without a formatter clears the
            // one set earlier.
            LogMessageFormatter = logMessageFormatter;

            // A repeat call on a live logger only updates its three thresholds, so the Unity
            // exception hook is added once per logger.
            if (_logger == null)
			{
				_logger = new Logger(flushAtAge, flushAtCount, flushAtStrSize);
				InitializeUnityExceptionHandler();
			}
			else
			{
				_logger.FlushAtAge = flushAtAge;
				_logger.FlushAtCount = flushAtCount;
				_logger.FlushAtStrSize = flushAtStrSize;
			}
		}

		[Conditional(LOGS_DEBUG), Conditional(LOGS_INFO), Conditional(LOGS_WARNING), Conditional(LOGS_ERROR)]
		public static void AddTarget(ILogTarget target, bool instantFlush = false)
		{
			_logger.AddTarget(target, instantFlush);
		}

		[Conditional(LOGS_DEBUG), Conditional(LOGS_INFO), Conditional(LOGS_WARNING), Conditional(LOGS_ERROR)]
		public static void RemoveTarget(ILogTarget target, bool disposeTarget = true)
		{
			_logger.RemoveTarget(target, disposeTarget);
		}

		/// <summary>
		/// If LOGS_DEBUG is undefined at the call site, the whole call is removed, argument
		/// expressions included, so no formatting cost remains.
		/// </summary>
		[Conditional(LOGS_DEBUG)]
		public static void Debug(string message)
		{
			Log(LogLevel.Debug, message);

		}

		[Conditional(LOGS_DEBUG)]
		public static void Debug(string format, params object[] @params)
		{
			Log(LogLevel.Debug, format: format, @params: @params);
		}

		[Conditional(LOGS_DEBUG)]
		public static void Debug(uint tagsMask, string message)
		{
			Log(LogLevel.Debug, message: message, tagsMask: tagsMask);
		}

		[Conditional(LOGS_DEBUG)]
		public static void Debug(uint tagsMask, string format, params object[] @params)
		{
			Log(LogLevel.Debug, format: format, @params: @params, tagsMask: tagsMask);
		}

		[Conditional(LOGS_DEBUG)]
		public static void Debug(string message, bool addStackTrace)
		{
			Log(LogLevel.Debug, message, addStackTrace: addStackTrace);
		}

		[Conditional(LOGS_DEBUG)]
		public static void Debug(bool addStackTrace, string format, params object[] @params)
		{
			Log(LogLevel.Debug, format: format, @params: @params, addStackTrace: addStackTrace);
		}

		[Conditional(LOGS_DEBUG)]
		public static void Debug(uint tagsMask, string message, bool addStackTrace)
		{
			Log(LogLevel.Debug, message: message, tagsMask: tagsMask, addStackTrace: addStackTrace);
		}

        [Conditional(LOGS_DEBUG)]
        public static void Debug(uint tagsMask, bool addStackTrace, string format, params object[] @params)
        {
            Log(LogLevel.Debug, format: format, @params: @params, tagsMask: tagsMask, addStackTrace: addStackTrace);
        }

        [Conditional(LOGS_INFO)]
        public static void Info(string message)
        {
            Log(LogLevel.Info, message: message);
        }

        [Conditional(LOGS_INFO)]
        public static void Info(string format, params object[] @params)
        {
            Log(LogLevel.Info, format: format, @params: @params);
        }

        [Conditional(LOGS_INFO)]
        public static void Info(uint tagsMask, string message)
        {
            Log(LogLevel.Info, message: message, tagsMask: tagsMask);
        }

        [Conditional(LOGS_INFO)]
        public static void Info(uint tagsMask, string format, params object[] @params)
        {
            Log(LogLevel.Info, format: format, @params: @params, tagsMask: tagsMask);
        }

        [Conditional(LOGS_INFO)]
        public static void Info(string message, bool addStackTrace)
        {
            Log(LogLevel.Info, message, addStackTrace: addStackTrace);
        }

        [Conditional(LOGS_INFO)]
        public static void Info(bool addStackTrace, string format, params object[] @params)
        {
            Log(LogLevel.Info, format: format, @params: @params, addStackTrace: addStackTrace);
        }

        [Conditional(LOGS_INFO)]
        public static void Info(uint tagsMask, string message, bool addStackTrace)
        {
            Log(LogLevel.Info, message: message, tagsMask: tagsMask, addStackTrace: addStackTrace);
        }

        [Conditional(LOGS_INFO)]
        public static void Info(uint tagsMask, bool addStackTrace, string format, params object[] @params)
        {
            Log(LogLevel.Info, format: format, @params: @params, tagsMask: tagsMask, addStackTrace: addStackTrace);
        }

        [Conditional(LOGS_WARNING)]
        public static void Warning(string message)
        {
            Log(LogLevel.Warning, message: message);
        }

        [Conditional(LOGS_WARNING)]
        public static void Warning(string format, params object[] @params)
        {
            Log(LogLevel.Warning, format: format, @params: @params);
        }

        [Conditional(LOGS_WARNING)]
        public static void Warning(uint tagsMask, string message)
        {
            Log(LogLevel.Warning, message: message, tagsMask: tagsMask);
        }

		[Conditional(LOGS_WARNING)]
		public static void Warning(uint tagsMask, string format, params object[] @params)
        {
            Log(LogLevel.Warning, format: format, @params: @params, tagsMask: tagsMask);
        }

		[Conditional(LOGS_WARNING)]
		public static void Warning(string message, bool addStackTrace)
        {
            Log(LogLevel.Warning, message, addStackTrace: addStackTrace);
        }

		[Conditional(LOGS_WARNING)]
		public static void Warning(bool addStackTrace, string format, params object[] @params)
        {
            Log(LogLevel.Warning, format: format, @params: @params, addStackTrace: addStackTrace);
        }

		[Conditional(LOGS_WARNING)]
		public static void Warning(uint tagsMask, string message, bool addStackTrace)
        {
            Log(LogLevel.Warning, message: message, tagsMask: tagsMask, addStackTrace: addStackTrace);
        }

        [Conditional(LOGS_WARNING)]
        public static void Warning(uint tagsMask, bool addStackTrace, string format, params object[] @params)
        {
            Log(LogLevel.Warning, format: format, @params: @params, tagsMask: tagsMask, addStackTrace: addStackTrace);
        }


        [Conditional(LOGS_ERROR)]
        public static void Error(string message)
		{
			Log(LogLevel.Error, message: message);
		}

		[Conditional(LOGS_ERROR)]
		public static void Error(string format, params object[] @params)
		{
			Log(LogLevel.Error, format: format, @params: @params);
		}

		[Conditional(LOGS_ERROR)]
		public static void Error(uint tagsMask, string message)
		{
			Log(LogLevel.Error, message: message, tagsMask: tagsMask);
		}

		[Conditional(LOGS_ERROR)]
		public static void Error(uint tagsMask, string format, params object[] @params)
		{
			Log(LogLevel.Error, format: format, @params: @params, tagsMask: tagsMask);
		}

		[Conditional(LOGS_ERROR)]
		public static void Error(string message, bool addStackTrace)
		{
			Log(LogLevel.Error, message, addStackTrace: addStackTrace);
		}

		[Conditional(LOGS_ERROR)]
		public static void Error(bool addStackTrace, string format, params object[] @params)
		{
			Log(LogLevel.Error, format: format, @params: @params, addStackTrace: addStackTrace);
		}

		[Conditional(LOGS_ERROR)]
		public static void Error(uint tagsMask, string message, bool addStackTrace)
		{
			Log(LogLevel.Error, message: message, tagsMask: tagsMask, addStackTrace: addStackTrace);
		}

        [Conditional(LOGS_ERROR)]
        public static void Error(uint tagsMask, bool addStackTrace, string format, params object[] @params)
        {
            Log(LogLevel.Error, format: format, @params: @params, tagsMask: tagsMask, addStackTrace: addStackTrace);
        }

		[Conditional(LOGS_ERROR)]
		public static void Error(Exception exception)
		{
			Log(LogLevel.Error, exception: exception);
		}

		[Conditional(LOGS_ERROR)]
		public static void Error(uint tagsMask, Exception exception)
		{
			Log(LogLevel.Error, tagsMask: tagsMask, exception: exception);
		}

		[Conditional(LOGS_ERROR), Conditional(LOGS_INFO), Conditional(LOGS_WARNING), Conditional(LOGS_DEBUG)]
		public static void Flush()
		{
			_logger.Flush();
		}

		/// <summary>
		/// Shared sink for every overload here and for TaggedLogManager. It is not Conditional
		/// itself, so it runs whenever a caller's call survived compilation.
		/// </summary>
		internal static void Log(LogLevel logLevel, string message = null, uint tagsMask = 0, bool addStackTrace = false,
            Exception exception = null, string format = null, object[] @params = null)
		{
			// Levels below the threshold are dropped before any formatting or stack capture is
			// paid for.
			if (Disabled || logLevel < LogsSeverity)
                return;

            if (exception == null)
            {
                // A non-empty format takes precedence over message: ("{0} of {1}", 3, 5) yields "3
                // of 5". Otherwise message passes through unchanged, possibly null.
                message = string.IsNullOrEmpty(format) ? message : string.Format(format, @params);

                if (LogMessageFormatter != null)
                {
                    message = LogMessageFormatter(message);
                }

                // Skipping 2 frames removes this method and the overload that called it, so for
                // LogManager calls the trace starts at the user's code. For TaggedLogManager calls
                // it starts at the TaggedLogManager overload.
                var stackTrace = addStackTrace ? new System.Diagnostics.StackTrace(SkipFrames, true).ToString() : null;
                _logger.Log(new LogInfo(logLevel, message, tagsMask, stackTrace));
            }
            else
            {
                // On this path message, format and addStackTrace are ignored. The text stays null
                // unless a formatter rewrites exception.Message.
                string exceptionMessage = null;

                if (LogMessageFormatter != null)
                {
                    exceptionMessage = LogMessageFormatter(exception.Message);
                }

                _logger.Log(new LogInfo(exception, exceptionMessage, tagsMask));
				// Exceptions are flushed at once instead of waiting in the logger's buffer.
				_logger.Flush();
			}

        }

		#region Handle_unity_exceptions
		private static void InitializeUnityExceptionHandler()
		{
			Application.logMessageReceived += ExceptionUnityLogCallback;
		}

		private static void ExceptionUnityLogCallback(string message, string stackTrace, LogType type)
		{
			// Only LogType.Exception is captured. UnityConsoleTarget writes as Log, Warning or
			// Error, so its own console output does not loop back into the logger.
			if (type == LogType.Exception)
			{
                if (LogMessageFormatter != null)
                {
                    message = LogMessageFormatter(message);
                }

                // Unlike Error(Exception), this path skips the Disabled and LogsSeverity checks
                // and does not flush. It carries Unity's own stack trace string.
                _logger.Log(new LogInfo(LogLevel.Error, message, stackTrace: stackTrace));
			}
		}
		#endregion

		[Conditional(LOGS_DEBUG), Conditional(LOGS_INFO), Conditional(LOGS_WARNING), Conditional(LOGS_ERROR)]
		public static void DisposeLogger()
		{
			// The event is unhooked before disposal so no further Unity exceptions are routed to
			// this logger. A later Initialize creates a fresh logger and hooks the event again.
			Application.logMessageReceived -= ExceptionUnityLogCallback;
			lock (_lock)
			{
				if (_logger == null)
					return;

				_logger.Dispose();
				_logger = null;
			}
		}
    }

    /// <summary>
    /// Ready-made values for Initialize's logMessageFormatter argument.
    /// </summary>
    public static class LogMessageFormatters
    {
        public static LogManager.FormatLogMessage TimeLogMessageFormatter = (string message) =>
        {
            // Prefixes local wall-clock time in the current culture's default DateTime text form.
            return $"[{DateTime.Now}] {message}";
        };

        public static LogManager.FormatLogMessage UnityTimeLogMessageFormatter = (string message) =>
        {
            // Also adds the frame number and seconds since startup, read from values
            // UnityTimeSingletoneBehavior cached in its last Update. Both stay 0 while no instance
            // is updating.
            return $"[{DateTime.Now}][{UnityTimeSingletoneBehavior.FrameCount}] ({UnityTimeSingletoneBehavior.RealTimeSinceStartup}) {message}";
        };
    }
}
