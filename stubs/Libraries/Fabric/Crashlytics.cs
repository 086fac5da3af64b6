// Stands in for Fabric Crashlytics for Unity (Fabric.Crashlytics): no crash-report service is here, so nothing is kept or sent.
namespace Fabric.Crashlytics
{
	/// <summary>
	/// Each call only adds to the next crash report, and no report is sent here.
	/// </summary>
	public static class Crashlytics
	{
		public static void Log(string message)
		{
		}

		public static void SetKeyValue(string key, string value)
		{
		}

		public static void SetUserIdentifier(string identifier)
		{
		}

		public static void SetUserName(string name)
		{
		}
	}
}
