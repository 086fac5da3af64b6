using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Tests.Zenrivan
{
    /// <summary>
    /// Polling and temp-folder helpers for the library tests, whose work runs on worker threads.
    /// </summary>
    static class Wait
    {
        /// <summary>
        /// Polls the condition (running each poll step, e.g. a Unity frame) until it holds or 10 s pass.
        /// </summary>
        public static bool Until(Func<bool> condition, Action step = null)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > 10000)
                    return false;
                if (step != null)
                    step();
                Thread.Sleep(5);
            }
            return true;
        }

        public static string NewTempFolder()
        {
            var folder = Path.Combine(Path.GetTempPath(), "zen-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }
    }
}
