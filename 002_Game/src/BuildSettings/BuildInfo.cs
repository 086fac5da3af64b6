using UnityEngine;

namespace BuildSettings
{
	/// <summary>
	/// What kind of build this is and the settings it was built with.
	/// </summary>
	public static class BuildInfo
	{
		private static BuildConfig _currentConfig;

		/// <summary>
		/// The build's settings; made for the running platform when first read, unless the host set them.
		/// </summary>
		public static BuildConfig CurrentConfig
		{
			get { return _currentConfig ?? (_currentConfig = new BuildConfig(Application.platform)); }
			set { _currentConfig = value; }
		}

		/// <summary>
		/// A development build shows the debug tools (the cheats window).
		/// </summary>
		public static bool isDevelopmentBuild
		{
			get { return Debug.isDebugBuild; }
		}
	}
}
