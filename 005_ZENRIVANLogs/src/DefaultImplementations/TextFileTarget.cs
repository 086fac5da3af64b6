/*
 * Appends entries as text to one file in a folder that is created if missing. Each flush opens the
 * file in append mode, writes each entry's ToString line followed by its stack trace when there is
 * one, and closes the file. No handle stays open between flushes, so Dispose has nothing to
 * release.
 */
using System.Collections.Generic;
using System.IO;
using ZENRIVAN.Logs.Infrastructure;

namespace ZENRIVAN.Logs.DefaultImplementations
{
    public class TextFileTarget : LogTarget<LogInfo>
    {
        public string FilePath { get; protected set; }

        public TextFileTarget(string folder, string fileName) : base(new LogInfoFormatter())
        {
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }

            FilePath = Path.Combine(folder, fileName);
        }

        protected override void Flush(LogInfo formatedLog)
        {
            using (var writer = new StreamWriter(FilePath, true))
            {
                WriteLog(formatedLog, writer);
                writer.Flush();
            }
        }

        protected override void Flush(List<LogInfo> formatedLogs)
        {
            using (var writer = new StreamWriter(FilePath, true))
            {
                for (int i = 0, count = formatedLogs.Count; i < count; i++)
                {
                    WriteLog(formatedLogs[i], writer);
                }
                writer.Flush();
            }
        }

        public override void Dispose()
        {
            // nothing to dispose.
        }

        void WriteLog(LogInfo formatedLog, StreamWriter textWriter)
        {
            // Writes the LogInfo.ToString line; a trace, if present, follows on its own lines.
            textWriter.WriteLine(formatedLog);
            if(!string.IsNullOrEmpty(formatedLog.StackTrace))
                textWriter.WriteLine(formatedLog.StackTrace);
        }
    }
}
