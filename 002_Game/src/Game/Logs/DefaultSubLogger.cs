/*
 * Implements every SubLogger method with an empty body, so calls kept by conditional compilation
 * still produce no output.
 */
namespace Game.Logs
{
	public class DefaultSubLogger : SubLogger
	{
		private readonly string _tag;

		public DefaultSubLogger(string tag)
		{
			// Wraps the tag in brackets with a trailing space, e.g. "Mail" becomes "[Mail] ".
			_tag = "[" + tag + "] ";
		}

		public override void LogEditor(string message)
		{
		    
		}

		public override void Log(string message)
		{
		    
		}

		public override void LogFormat(string message, params object[] args)
        {
           
        }

		public override void LogWarning(string message)
		{
		    
		}

		public override void LogWarningFormat(string message, params object[] args)
        {
           
        }

		public override void LogError(string message)
		{
		    
		}

		public override void LogErrorFormat(string message, params object[] args)
        {
           
        }
	}
}
