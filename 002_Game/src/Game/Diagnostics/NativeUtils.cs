using System;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Game.Diagnostics
{
	/// <summary>
	/// What the game asks of the device beyond Unity: its OS version and its settings screen.
	/// </summary>
	public static class NativeUtils
	{
		private static readonly Regex VersionPattern = new Regex(@"(\d+)(\.\d+)+|\b(\d+)\b");

		/// <summary>
		/// Whether the device's OS version (the first version number in
		/// SystemInfo.operatingSystem, e.g. "Android OS 8.0.0 / API-26") is at least the given one;
		/// false when no version is found.
		/// </summary>
		public static bool IsOSVersionGreaterOrEqual(string version)
		{
			var match = VersionPattern.Match(SystemInfo.operatingSystem ?? string.Empty);
			Version device;
			Version required;
			if (!match.Success || !TryParse(match.Value, out device) || !TryParse(version, out required))
			{
				return false;
			}
			return device >= required;
		}

		/// <summary>
		/// Opens the game's page in the device's settings.
		/// </summary>
		public static void OpenSettings()
		{
			Application.OpenURL(Application.platform == RuntimePlatform.IPhonePlayer
				? "app-settings:"
				: "package:" + Application.identifier);
		}

		private static bool TryParse(string text, out Version version)
		{
			if (!text.Contains("."))
			{
				text += ".0";
			}
			return Version.TryParse(text, out version);
		}
	}
}
