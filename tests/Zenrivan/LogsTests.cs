/*
 * Drives Logger instances directly with file, list and filtered targets, each test in its own
 * temporary folder that Dispose deletes. Targets added with true get each entry as it is logged.
 * The others get entries in batches, on Flush or on Dispose. The tests check both timings and the
 * layout "[   level : tags] message", followed by any trace lines.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Xunit;
using ZENRIVAN.Logs;
using ZENRIVAN.Logs.DefaultImplementations;
using ZENRIVAN.Logs.Infrastructure;
using ZENRIVAN.Logs.Utils;

namespace Tests.Zenrivan
{
    /// <summary>
    /// 005: the logger delivering entries to its targets.
    /// </summary>
    public class LogsTests : IDisposable
    {
        readonly string _folder = Wait.NewTempFolder();

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void TextFileTargets_GetEntriesInBatchesAndAtOnce()
        {
            // flushAtCount: 2 means the batched target sees nothing until a second entry is
            // logged.
            var logger = new Logger(flushAtCount: 2);
            var batched = new TextFileTarget(Path.Combine(_folder, "batch"), "log.txt");
            var instant = new TextFileTarget(Path.Combine(_folder, "instant"), "log.txt");
            try
            {
                logger.AddTarget(batched);
                logger.AddTarget(instant, true);

                // The arguments are the level, the message, tag mask 5 and a stack trace text,
                // which is written on its own line after the entry.
                logger.Log(new LogInfo(LogLevel.Info, "first", 5, "at Caller()"));

                Assert.Equal(new[] { "[    Info : 5] first", "at Caller()" }, File.ReadAllLines(instant.FilePath));
                // One entry is below the batch count, so the batched file does not exist yet.
                Assert.False(File.Exists(batched.FilePath));

                logger.Log(new LogInfo(LogLevel.Warning, "second"));

                // The batch arrives asynchronously, hence the wait. Three lines are expected: the
                // first entry with its trace line, then the Warning, which has no trace.
                Assert.True(Wait.Until(() => File.Exists(batched.FilePath) && File.ReadAllLines(batched.FilePath).Length == 3));
                Assert.Equal(new[] { "[    Info : 5] first", "at Caller()", "[ Warning : 0] second" }, File.ReadAllLines(batched.FilePath));
            }
            finally
            {
                logger.Dispose();
            }
        }

        [Fact]
        public void FlushAndDispose_DeliverWhatIsLeft_ThroughTheStringFormatter()
        {
            var logger = new Logger();
            var target = new ListTarget();
            logger.AddTarget(target);

            logger.Log(new LogInfo(LogLevel.Debug, "kept"));
            // Flush hands the queued entry to the target before returning, so it can be asserted
            // at once.
            logger.Flush();
            Assert.Equal(new[] { "[   Debug : 0] kept" }, target.Lines);

            logger.Log(new LogInfo(LogLevel.Error, "left", 2));
            // Dispose delivers the entry still queued and then disposes the target.
            logger.Dispose();
            Assert.Equal(new[] { "[   Debug : 0] kept", "[   Error : 2] left" }, target.Lines);
            Assert.True(target.Disposed);
        }

        [Fact]
        public void FilteredTarget_DropsEntriesItsFilterRejects()
        {
            var logger = new Logger();
            var target = new WarningsTarget();
            try
            {
                logger.AddTarget(target, true);
                // LevelFilter rejects Info, so only the Error reaches Flush.
                logger.Log(new LogInfo(LogLevel.Info, "chatter"));
                logger.Log(new LogInfo(LogLevel.Error, "failure"));

                Assert.Equal(new[] { "failure" }, target.Messages);
            }
            finally
            {
                logger.Dispose();
            }
        }

        [Fact]
        public void ExceptionEntry_PutsEachInnerExceptionOnItsOwnLines()
        {
            var logger = new Logger();
            var target = new TextFileTarget(_folder, "errors.txt");
            try
            {
                logger.AddTarget(target, true);
                // The exception entry takes Error as its level and keeps tag mask 1.
                logger.Log(new LogInfo(Throw(), tagsMask: 1));

                var lines = File.ReadAllLines(target.FilePath);
                Assert.Equal("[   Error : 1] outer", lines[0]);
                Assert.Contains(nameof(Throw), lines[1]);
                // The inner exception's message is a line of its own after the outer trace, and
                // the ThrowInner frame follows it.
                var innerAt = Array.IndexOf(lines, "inner");
                Assert.True(innerAt > 1);
                Assert.Contains(nameof(ThrowInner), lines[innerAt + 1]);
            }
            finally
            {
                logger.Dispose();
            }
        }

        [Fact]
        public void LoadingNotifier_ReportsTheLoadLevelOfAPeriod()
        {
            var logger = new Logger();
            var reported = new List<LoadingNotifier.LoadingLevel>();
            var changed = new ManualResetEventSlim();
            try
            {
                // The handler sets an event, so the test thread waits on it rather than polling
                // the list.
                logger.LoadingNotifier.LoadingLevelChanged += level =>
                {
                    reported.Add(level);
                    changed.Set();
                };
                // Twenty entries are logged back to back; the first level reported for them is
                // expected to be Medium.
                for (var i = 0; i < 20; i++)
                    logger.Log(new LogInfo(LogLevel.Debug, "busy"));

                Assert.True(changed.Wait(10000));
                Assert.Equal(LoadingNotifier.LoadingLevel.Medium, reported[0]);
            }
            finally
            {
                logger.Dispose();
            }
        }

        /// <summary>
        /// Both exceptions are really thrown, so each carries a stack trace naming the method that
        /// threw it.
        /// </summary>
        static Exception Throw()
        {
            try
            {
                try
                {
                    ThrowInner();
                }
                catch (Exception inner)
                {
                    throw new InvalidOperationException("outer", inner);
                }
            }
            catch (Exception outer)
            {
                return outer;
            }
            // Reached only if ThrowInner returned normally; the language still needs a value on
            // that path.
            return null;
        }

        static void ThrowInner()
        {
            throw new ArgumentException("inner");
        }

        /// <summary>
        /// Keeps the formatted lines it is given, in order.
        /// </summary>
        class ListTarget : StringTarget
        {
            public readonly List<string> Lines = new List<string>();
            public bool Disposed;

            protected override void Flush(string formatedLog)
            {
                // Both overloads append under lock (Lines), keeping single entries and batches in
                // arrival order.
                lock (Lines)
                    Lines.Add(formatedLog);
            }

            protected override void Flush(List<string> formatedLogs)
            {
                lock (Lines)
                    Lines.AddRange(formatedLogs);
            }

            public override void Dispose()
            {
                // Read by the test to confirm that the logger's Dispose disposes its targets.
                Disposed = true;
            }
        }

        /// <summary>
        /// Keeps the messages of warnings and errors.
        /// </summary>
        class WarningsTarget : FilteredTarget<LogInfo>
        {
            public readonly List<string> Messages = new List<string>();

            public WarningsTarget() : base(new LogInfoFormatter(), new LevelFilter())
            {
            }

            protected override void Flush(LogInfo formatedLog)
            {
                Messages.Add(formatedLog.Message);
            }

            protected override void Flush(List<LogInfo> formatedLogs)
            {
                // A batch is passed entry by entry to the single-entry overload.
                formatedLogs.ForEach(Flush);
            }

            public override void Dispose()
            {
            }
        }

        class LevelFilter : ILogsFilter
        {
            public bool IsSuitable(LogInfo logInfo)
            {
                // The filter test expects Info to fail this comparison and Error to pass it.
                return logInfo.LogLevel >= LogLevel.Warning;
            }
        }
    }
}
