/*
 * Keeps one SubLogger per Type in a static dictionary, creating it on first request so later calls
 * return the same instance.
 */
using System;
using System.Collections.Generic;

namespace Game.Logs
{
	public static class LoggersRepository
	{
		private static readonly Dictionary<Type, SubLogger> Loggers = new Dictionary<Type, SubLogger>();

		public static SubLogger Get(Type type)
		{
			SubLogger logger;
			if (!Loggers.TryGetValue(type, out logger))
			{
				// The default logger is tagged with the type's short name, without its namespace.
				logger = new DefaultSubLogger(type.Name);
				Loggers.Add(type, logger);
			}
			
			return logger;
		}

		public static T Get<T>() where T : SubLogger, new()
		{
		    SubLogger logger;
			if (!Loggers.TryGetValue(typeof(T), out logger))
			{
                logger = new T();
				Loggers.Add(typeof(T), logger);
			}
			
			// The dictionary is shared with Get(Type): if that method created the entry for
			// typeof(T) as a DefaultSubLogger, this cast yields null.
			return logger as T;
		}
	}
}
