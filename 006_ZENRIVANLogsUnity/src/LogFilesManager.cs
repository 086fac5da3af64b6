/*
 * Manages per-session log files named from the product name plus a timestamp. GetLogFilesTarget
 * creates the target for the current session. GetLogFilePath and ClearLogFiles both work from
 * GetLastLogFiles, which lists the matching files with older sessions first.
 */
using System;
using System.IO;
using ZENRIVAN.Logs.DefaultImplementations;
using ZENRIVAN.Common.Extensions;
using UnityEngine;

namespace ZENRIVAN.Logs.Unity
{
    public class LogFilesManager
    {
        private static readonly string LogFileNamePrefix = Application.productName;
        private const string LogFileNameFormat = "{0}_{1}.log";
        private static readonly string FileNamePattern = string.Format(LogFileNameFormat, LogFileNamePrefix, "*");

        /// <summary>
        /// Creates a text file target for the current session, named after the current Unix timestamp
        /// </summary>
        public static TextFileTarget GetLogFilesTarget(string logsFolder, int oldSessionsCount = 2)
        {
            var fileName = string.Format(LogFileNameFormat, LogFileNamePrefix, DateTime.UtcNow.GetUnixTimeStamp());
            var textFileTarget = new TextFileTarget(logsFolder, fileName);

            return textFileTarget;
        }

        public static string GetLogFilePath(string logsFolder, int sessionOffset = 0)
        {
            var logFiles = GetLastLogFiles(logsFolder);

            // The offset counts back from the newest file. With 5 files, offset 0 gives index 4
            // and offset 1 gives index 3. An offset of 5 or more, or a negative offset, returns
            // null.
            var index = logFiles.Length - sessionOffset - 1;
            if (index >= logFiles.Length || index < 0)
            {
                return null;
            }

            return logFiles[index];
        }

        public static void ClearLogFiles(string logFolder, int skipLastSessionsCount = 2)
        {
            var logFiles = GetLastLogFiles(logFolder);
            var length = logFiles.Length;
            // With 5 files and a skip of 2, indices 0 to 2 are deleted and the two newest are
            // kept. A skip at or above the file count deletes nothing.
            var lengthMinusSkip = Math.Max(length - skipLastSessionsCount, 0);

            for (var i = 0; i < length; i++)
            {
                var logFile = logFiles[i];

                if (lengthMinusSkip > i)
                {
                    File.Delete(logFile);
                }
            }
        }

        private static string[] GetLastLogFiles(string folder)
        {
            var logFiles = Directory.GetFiles(folder, FileNamePattern);

            // All paths share the folder and prefix, so the text sort orders them by the timestamp
            // part and puts the newest last.
            Array.Sort(logFiles);

            return logFiles;
        }
    }
}
