/*
 * Exercises the static LogManager through a collecting Entries target. xUnit builds a new instance
 * for each test. The constructor resets the global severity and enabled state and attaches
 * Entries, and Dispose detaches it and restores those settings, because the manager's state
 * outlives any one test. Assertions read the levels, tags, messages and traces of whatever got
 * through.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;
using ZENRIVAN.Logs.Infrastructure;
using ZENRIVAN.Logs.Unity;
using LogType = UnityEngine.LogType;

namespace Tests.Zenrivan
{
    /// <summary>
    /// 006: the global LogManager over one logger, its tagged loggers, the Unity console and
    /// exception hooks, and per-session log files.
    /// </summary>
    public class LogManagerTests : IDisposable
    {
        readonly Entries _entries = new Entries();

        public LogManagerTests()
        {
            LogManager.Initialize();
            LogManager.Disabled = false;
            LogManager.LogsSeverity = LogLevel.Debug;
            // Entries an earlier test left queued go out before this test's target is added.
            LogManager.Flush();
            LogManager.AddTarget(_entries);
        }

        public void Dispose()
        {
            LogManager.RemoveTarget(_entries);
            LogManager.LogsSeverity = LogLevel.Debug;
            LogManager.Disabled = false;
        }

        [Fact]
        public void LogManager_KeepsLevelsFromItsSeverity_WithTagsTraceAndFrame()
        {
            // Reinitialised with a formatter that writes the frame count; the time singleton is
            // created and one frame is run before anything is logged.
            LogManager.Initialize(logMessageFormatter: LogMessageFormatters.UnityTimeLogMessageFormatter);
            var _ = UnityTimeSingletoneBehavior.Instance;
            EngineLoop.RunFrame();

            // With severity Info the Debug entry is dropped. Once Disabled is set the Error is
            // dropped too, which leaves Info then Warning, in that order.
            LogManager.LogsSeverity = LogLevel.Info;
            LogManager.Debug("hidden");
            LogManager.Info(4u, "shown {0}", 1);
            LogManager.Warning("traced", true);
            LogManager.Disabled = true;
            LogManager.Error("muted");
            LogManager.Flush();

            Assert.Equal(new[] { LogLevel.Info, LogLevel.Warning }, _entries.Levels());
            var shown = _entries.All[0];
            Assert.Equal(4u, shown.TagsMask);
            // The frame number sits between "][" and "] (", and the arguments are substituted:
            // "shown {0}" with 1 ends in "shown 1".
            Assert.Contains("][" + Time.frameCount + "] (", shown.Message);
            Assert.EndsWith(") shown 1", shown.Message);
            // The true passed with the Warning makes its entry carry a stack trace that names this
            // test method.
            Assert.Contains(nameof(LogManager_KeepsLevelsFromItsSeverity_WithTagsTraceAndFrame), _entries.All[1].StackTrace);
        }

        [Fact]
        public void LogManager_WritesAnExceptionAtOnce()
        {
            // No Flush is called: an exception entry reaches the target at once, with the
            // exception message as its text and Error as its level.
            LogManager.Error(new InvalidOperationException("broken"));

            Assert.Equal("broken", _entries.All[0].Message);
            Assert.Equal(LogLevel.Error, _entries.All[0].LogLevel);
        }

        [Fact]
        public void TaggedLogManager_AddsItsTags_AndKeepsTheGlobalSeverity()
        {
            LogManager.LogsSeverity = LogLevel.Warning;
            // Setting LogsSeverity on the tagged manager does not stick: it reads back as the
            // global Warning, so the Info call is dropped.
            var network = new TaggedLogManager(1u) { LogsSeverity = LogLevel.Debug };

            network.Info("chatter");
            network.Error(2u, "timeout");
            LogManager.Flush();

            Assert.Equal(LogLevel.Warning, network.LogsSeverity);
            Assert.Single(_entries.All);
            // The manager's own tag 1 is combined with the call's tag 2: 1 | 2 = 3.
            Assert.Equal(3u, _entries.All[0].TagsMask);
        }

        [Fact]
        public void UnityConsoleTarget_EchoesThroughDebug()
        {
            var console = new UnityConsoleTarget();
            var echoed = new List<KeyValuePair<string, LogType>>();
            Application.LogCallback listener = (message, trace, type) => echoed.Add(new KeyValuePair<string, LogType>(message, type));
            // Added with true, the console target gets each entry without a Flush.
            LogManager.AddTarget(console, true);
            Application.logMessageReceived += listener;
            try
            {
                LogManager.Info("hello");
                LogManager.Error("bad");
            }
            finally
            {
                // Removed in finally so neither the listener nor the target stays attached for
                // later tests.
                Application.logMessageReceived -= listener;
                LogManager.RemoveTarget(console);
            }

            // Level names are right-aligned in eight characters, followed by the tag mask, so
            // "Info" with mask 0 becomes "[    Info : 0]". Info echoes as LogType.Log and Error as
            // LogType.Error.
            Assert.Equal(new KeyValuePair<string, LogType>("[    Info : 0] hello", LogType.Log), echoed[0]);
            Assert.Equal(new KeyValuePair<string, LogType>("[   Error : 0] bad", LogType.Error), echoed[1]);
        }

        [Fact]
        public void UnityExceptions_AreCaptured_OtherMessagesAreNot()
        {
            // A plain Debug.LogError is not captured; only the Debug.LogException call arrives, as
            // "type: message" at Error level.
            Debug.LogError("plain error");
            Debug.LogException(new ArgumentException("engine"));
            LogManager.Flush();

            Assert.Single(_entries.All);
            Assert.Equal("ArgumentException: engine", _entries.All[0].Message);
            Assert.Equal(LogLevel.Error, _entries.All[0].LogLevel);
        }

        [Fact]
        public void LogFilesManager_KeepsOneFilePerSession()
        {
            var folder = Wait.NewTempFolder();
            try
            {
                var target = LogFilesManager.GetLogFilesTarget(folder);
                LogManager.AddTarget(target, true);
                LogManager.Info("this session");
                LogManager.RemoveTarget(target);
                // File names end in "_" plus the session start in Unix seconds; the prefix keeps
                // everything up to and including the last underscore.
                var name = Path.GetFileNameWithoutExtension(target.FilePath);
                var prefix = name.Substring(0, name.LastIndexOf('_') + 1);
                var stamp = long.Parse(name.Substring(prefix.Length));
                Assert.InRange(stamp, DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 5, DateTimeOffset.UtcNow.ToUnixTimeSeconds());
                // Two earlier sessions, 100 and 200 seconds before this one, plus a file that does
                // not share the prefix.
                var older = Path.Combine(folder, prefix + (stamp - 100) + ".log");
                var oldest = Path.Combine(folder, prefix + (stamp - 200) + ".log");
                var stranger = Path.Combine(folder, "other.log");
                foreach (var path in new[] { older, oldest, stranger })
                    File.WriteAllText(path, "");

                // Index 0 is the newest session and index 1 the next older one; with three session
                // files, index 3 is past the end and gives null.
                Assert.Equal(target.FilePath, LogFilesManager.GetLogFilePath(folder));
                Assert.Equal(older, LogFilesManager.GetLogFilePath(folder, 1));
                Assert.Null(LogFilesManager.GetLogFilePath(folder, 3));
                // In this layout, clearing deletes only the oldest session file and keeps the
                // current one, the one before it and the file without the prefix.
                LogFilesManager.ClearLogFiles(folder);

                Assert.Equal(Sorted(new[] { older, target.FilePath, stranger }), Sorted(Directory.GetFiles(folder)));
                Assert.Equal(new[] { "[    Info : 0] this session" }, File.ReadAllLines(target.FilePath));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// Sorts in place by ordinal order and returns the same array, since Directory.GetFiles
        /// promises no order.
        /// </summary>
        static string[] Sorted(string[] items)
        {
            Array.Sort(items, StringComparer.Ordinal);
            return items;
        }

        /// <summary>
        /// Keeps the entries it is given.
        /// </summary>
        class Entries : LogTarget<LogInfo>
        {
            /// <summary>
            /// Every access takes lock (All), including the copy that Levels makes.
            /// </summary>
            public readonly List<LogInfo> All = new List<LogInfo>();

            public Entries() : base(new ZENRIVAN.Logs.DefaultImplementations.LogInfoFormatter())
            {
            }

            public LogLevel[] Levels()
            {
                lock (All)
                    return All.ConvertAll(entry => entry.LogLevel).ToArray();
            }

            /// <summary>
            /// One overload takes single entries and the other whole batches; both append in
            /// arrival order.
            /// </summary>
            protected override void Flush(LogInfo formatedLog)
            {
                lock (All)
                    All.Add(formatedLog);
            }

            protected override void Flush(List<LogInfo> formatedLogs)
            {
                lock (All)
                    All.AddRange(formatedLogs);
            }

            public override void Dispose()
            {
            }
        }
    }
}
