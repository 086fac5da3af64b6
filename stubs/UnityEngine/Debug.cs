// Stands in for Unity's Debug and its logger: messages are printed and raised through Application.logMessageReceived.
using System;

namespace UnityEngine
{
	public enum LogType
	{
		Error,
		Assert,
		Warning,
		Log,
		Exception
	}

	public interface ILogger
	{
		bool logEnabled { get; set; }
		LogType filterLogType { get; set; }
		void Log(LogType logType, object message);
		void Log(object message);
		void LogError(string tag, object message);
		void LogException(Exception exception);
	}

	public class Logger : ILogger
	{
		public bool logEnabled { get; set; } = true;
		public LogType filterLogType { get; set; } = LogType.Log;

		public void Log(LogType logType, object message)
		{
			if (!logEnabled || logType > filterLogType && logType != LogType.Exception)
				return;
			Application.Report(logType, message == null ? "Null" : message.ToString(), Environment.StackTrace);
		}

		public void Log(object message)
		{
			Log(LogType.Log, message);
		}

		public void LogError(string tag, object message)
		{
			Log(LogType.Error, tag + ": " + message);
		}

		public void LogException(Exception exception)
		{
			if (logEnabled)
				Application.Report(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? string.Empty);
		}
	}

	public static class Debug
	{
		private static readonly ILogger Logger = new Logger();

		public static ILogger unityLogger
		{
			get { return Logger; }
		}

		public static bool isDebugBuild
		{
			// Always true here; Unity gives false in a player built without the development
			// option.
			get { return true; }
		}

		public static void Log(object message)
		{
			Logger.Log(LogType.Log, message);
		}

		/// <summary>
		/// The context is dropped; Unity uses it to select the object when the message is clicked
		/// in the editor console.
		/// </summary>
		public static void Log(object message, Object context)
		{
			Log(message);
		}

		public static void LogFormat(string format, params object[] args)
		{
			Log(string.Format(format, args));
		}

		public static void LogWarning(object message)
		{
			Logger.Log(LogType.Warning, message);
		}

		public static void LogWarning(object message, Object context)
		{
			LogWarning(message);
		}

		public static void LogWarningFormat(string format, params object[] args)
		{
			LogWarning(string.Format(format, args));
		}

		public static void LogError(object message)
		{
			Logger.Log(LogType.Error, message);
		}

		public static void LogError(object message, Object context)
		{
			LogError(message);
		}

		public static void LogErrorFormat(string format, params object[] args)
		{
			LogError(string.Format(format, args));
		}

		public static void LogException(Exception exception)
		{
			Logger.LogException(exception);
		}

		public static void LogException(Exception exception, Object context)
		{
			LogException(exception);
		}

		public static void LogAssertion(object message)
		{
			Logger.Log(LogType.Assert, message);
		}

		public static void Assert(bool condition)
		{
			if (!condition)
				LogAssertion("Assertion failed");
		}

		public static void Assert(bool condition, object message)
		{
			if (!condition)
				LogAssertion(message);
		}

		/// <summary>
		/// Does nothing here; in Unity it pauses the editor.
		/// </summary>
		public static void Break()
		{
		}
	}
}
