/*
 * Instance logger that stamps its own tag bits on every entry and applies its own on/off switch
 * and minimum level. Entries that pass go to LogManager.Log, which then applies the global switch
 * and severity again. The overloads mirror LogManager's, and those taking a tagsMask OR it with
 * the instance mask. The local settings start as copies of the global ones, and their setters can
 * only make filtering stricter than the global values at the moment of setting.
 */
using System;
using System.Diagnostics;
using ZENRIVAN.Logs.Infrastructure;
using UnityEngine;
using Object = UnityEngine.Object;

namespace ZENRIVAN.Logs.Unity
{
    public class TaggedLogManager
    {
        /// <summary>
        /// Bits added to every entry from this instance; fixed at construction.
        /// </summary>
        private readonly uint _tagsMask;

        /// <summary>
        /// Snapshots of LogManager's values taken when the instance is created. Later global
        /// changes do not update them, though LogManager.Log still enforces the current global
        /// values.
        /// </summary>
        private bool _disabled = LogManager.Disabled;
        private LogLevel _logsSeverity = LogManager.LogsSeverity;

        public bool Disabled
        {
            get => _disabled;
            // Setting false while LogManager.Disabled is true still stores true. A stored true is
            // not cleared when the global switch is later turned off.
            set => _disabled = value || LogManager.Disabled;
        }

        public LogLevel LogsSeverity
        {
            get => _logsSeverity;
            // Clamped upward to the global severity by underlying value: requesting 0 while the
            // global value is 2 stores 2.
            set => _logsSeverity = (LogLevel) Math.Max((int) value, (int) LogManager.LogsSeverity);
        }

        /// <summary>
        /// The mask is the only required setting; Disabled and LogsSeverity keep the snapshots
        /// above until set.
        /// </summary>
        public TaggedLogManager(uint tagsMask)
        {
            _tagsMask = tagsMask;
        }

        /// <summary>
        /// Conditional on the same LOGS_* symbols as LogManager, checked where the call is written,
        /// so a removed call skips argument evaluation too.
        /// </summary>
        [Conditional(LogManager.LOGS_DEBUG)]
        public void Debug(string message)
        {
            Log(LogLevel.Debug, message, tagsMask: _tagsMask);
        }

        [Conditional(LogManager.LOGS_DEBUG)]
        public void Debug(string format, params object[] @params)
        {
            Log(LogLevel.Debug, format: format, @params: @params, tagsMask: _tagsMask);
        }

        public void Debug(uint tagsMask, string message)
        {
            // Per-call tags are combined with the instance tags, so 0b0001 | 0b0100 gives 0b0101.
            // A per-call 0 leaves only the instance bits.
            Log(LogLevel.Debug, message: message, tagsMask: tagsMask | _tagsMask);
        }

        [Conditional(LogManager.LOGS_DEBUG)]
        public void Debug(uint tagsMask, string format, params object[] @params)
        {
            Log(LogLevel.Debug, format: format, @params: @params, tagsMask: tagsMask | _tagsMask);
        }

        [Conditional(LogManager.LOGS_DEBUG)]
        public void Debug(string message, bool addStackTrace)
        {
            Log(LogLevel.Debug, message, tagsMask: _tagsMask, addStackTrace: addStackTrace);
        }

        [Conditional(LogManager.LOGS_DEBUG)]
        public void Debug(bool addStackTrace, string format, params object[] @params)
        {
            Log(LogLevel.Debug, format: format, @params: @params, addStackTrace: addStackTrace, tagsMask: _tagsMask);
        }

        [Conditional(LogManager.LOGS_DEBUG)]
        public void Debug(uint tagsMask, string message, bool addStackTrace)
        {
            Log(LogLevel.Debug, message: message, tagsMask: tagsMask | _tagsMask, addStackTrace: addStackTrace);
        }

        [Conditional(LogManager.LOGS_DEBUG)]
        public void Debug(uint tagsMask, bool addStackTrace, string format, params object[] @params)
        {
            Log(LogLevel.Debug, format: format, @params: @params, tagsMask: tagsMask | _tagsMask, addStackTrace: addStackTrace);
        }

        /// <summary>
        /// The Info, Warning and Error groups follow the same pattern: the instance mask alone, or
        /// the instance mask ORed with a per-call mask.
        /// </summary>
        [Conditional(LogManager.LOGS_INFO)]
        public void Info(string message)
        {
            Log(LogLevel.Info, message: message, tagsMask: _tagsMask);
        }

        [Conditional(LogManager.LOGS_INFO)]
        public void Info(string format, params object[] @params)
        {
            Log(LogLevel.Info, format: format, @params: @params, tagsMask: _tagsMask);
        }

        [Conditional(LogManager.LOGS_INFO)]
        public void Info(uint tagsMask, string message)
        {
            Log(LogLevel.Info, message: message, tagsMask: tagsMask | _tagsMask);
        }

        [Conditional(LogManager.LOGS_INFO)]
        public void Info(uint tagsMask, string format, params object[] @params)
        {
            Log(LogLevel.Info, format: format, @params: @params, tagsMask: tagsMask | _tagsMask);
        }

        [Conditional(LogManager.LOGS_INFO)]
        public void Info(string message, bool addStackTrace)
        {
            Log(LogLevel.Info, message, tagsMask: _tagsMask, addStackTrace: addStackTrace);
        }

        [Conditional(LogManager.LOGS_INFO)]
        public void Info(bool addStackTrace, string format, params object[] @params)
        {
            Log(LogLevel.Info, format: format, @params: @params, addStackTrace: addStackTrace, tagsMask: _tagsMask);
        }

        [Conditional(LogManager.LOGS_INFO)]
        public void Info(uint tagsMask, string message, bool addStackTrace)
        {
            Log(LogLevel.Info, message: message, tagsMask: tagsMask | _tagsMask, addStackTrace: addStackTrace);
        }

        [Conditional(LogManager.LOGS_INFO)]
        public void Info(uint tagsMask, bool addStackTrace, string format, params object[] @params)
        {
            Log(LogLevel.Info, format: format, @params: @params, tagsMask: tagsMask | _tagsMask, addStackTrace: addStackTrace);
        }

        [Conditional(LogManager.LOGS_WARNING)]
        public void Warning(string message)
        {
            Log(LogLevel.Warning, message: message, tagsMask: _tagsMask);
        }

        [Conditional(LogManager.LOGS_WARNING)]
        public void Warning(string format, params object[] @params)
        {
            Log(LogLevel.Warning, format: format, @params: @params, tagsMask: _tagsMask);
        }

        [Conditional(LogManager.LOGS_WARNING)]
        public void Warning(uint tagsMask, string message)
        {
            Log(LogLevel.Warning, message: message, tagsMask: tagsMask | _tagsMask);
        }

        [Conditional(LogManager.LOGS_WARNING)]
        public void Warning(uint tagsMask, string format, params object[] @params)
        {
            Log(LogLevel.Warning, format: format, @params: @params, tagsMask: tagsMask | _tagsMask);
        }

        [Conditional(LogManager.LOGS_WARNING)]
        public void Warning(string message, bool addStackTrace)
        {
            Log(LogLevel.Warning, message, tagsMask: _tagsMask, addStackTrace: addStackTrace);
        }

        [Conditional(LogManager.LOGS_WARNING)]
        public void Warning(bool addStackTrace, string format, params object[] @params)
        {
            Log(LogLevel.Warning, format: format, @params: @params, addStackTrace: addStackTrace,  tagsMask: _tagsMask);
        }

        [Conditional(LogManager.LOGS_WARNING)]
        public void Warning(uint tagsMask, string message, bool addStackTrace)
        {
            Log(LogLevel.Warning, message: message, tagsMask: tagsMask | _tagsMask, addStackTrace: addStackTrace);
        }

        [Conditional(LogManager.LOGS_WARNING)]
        public void Warning(uint tagsMask, bool addStackTrace, string format, params object[] @params)
        {
            Log(LogLevel.Warning, format: format, @params: @params, tagsMask: tagsMask | _tagsMask, addStackTrace: addStackTrace);
        }

        [Conditional(LogManager.LOGS_ERROR)]
        public void Error(string message)
        {
            Log(LogLevel.Error, message: message, tagsMask: _tagsMask);
        }

        [Conditional(LogManager.LOGS_ERROR)]
        public void Error(string format, params object[] @params)
        {
            Log(LogLevel.Error, format: format, @params: @params, tagsMask: _tagsMask);
        }

        [Conditional(LogManager.LOGS_ERROR)]
        public void Error(uint tagsMask, string message)
        {
            Log(LogLevel.Error, message: message, tagsMask: tagsMask | _tagsMask);
        }

        [Conditional(LogManager.LOGS_ERROR)]
        public void Error(uint tagsMask, string format, params object[] @params)
        {
            Log(LogLevel.Error, format: format, @params: @params, tagsMask: tagsMask | _tagsMask);
        }

        [Conditional(LogManager.LOGS_ERROR)]
        public void Error(string message, bool addStackTrace)
        {
            Log(LogLevel.Error, message, tagsMask: _tagsMask, addStackTrace: addStackTrace);
        }

        [Conditional(LogManager.LOGS_ERROR)]
        public void Error(bool addStackTrace, string format, params object[] @params)
        {
            Log(LogLevel.Error, format: format, @params: @params, addStackTrace: addStackTrace, tagsMask: _tagsMask);
        }

        [Conditional(LogManager.LOGS_ERROR)]
        public void Error(uint tagsMask, string message, bool addStackTrace)
        {
            Log(LogLevel.Error, message: message, tagsMask: tagsMask | _tagsMask, addStackTrace: addStackTrace);
        }

        [Conditional(LogManager.LOGS_ERROR)]
        public void Error(uint tagsMask, bool addStackTrace, string format, params object[] @params)
        {
            Log(LogLevel.Error, format: format, @params: @params, tagsMask: tagsMask | _tagsMask, addStackTrace: addStackTrace);
        }

        [Conditional(LogManager.LOGS_ERROR)]
        public void Error(Exception exception)
        {
            // The exception goes through LogManager.Log's exception path, which ignores message
            // text and flushes immediately.
            Log(LogLevel.Error, exception: exception, tagsMask: _tagsMask);
        }

        [Conditional(LogManager.LOGS_ERROR)]
        public void Error(uint tagsMask, Exception exception)
        {
            Log(LogLevel.Error, exception: exception, tagsMask: tagsMask | _tagsMask);
        }

    /// <summary>
    /// The local filter runs first, so a disabled or stricter instance never reaches LogManager.
    /// Entries that pass are filtered again by the global settings.
    /// </summary>
    private void Log(LogLevel logLevel, string message = null, uint tagsMask = 0, bool addStackTrace = false,
        Exception exception = null, string format = null, object[] @params = null)
    {
        if (Disabled || logLevel < LogsSeverity)
            return;

        // Arguments pass through unchanged, including format and params, so formatting and stack
        // capture happen in LogManager.Log.
        LogManager.Log(logLevel, message, tagsMask, addStackTrace, exception, format, @params);
    }
}
}
