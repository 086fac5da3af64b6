// Stands in for Unity's Screen, SystemInfo and QualitySettings: fixed device values that the host may set.
namespace UnityEngine
{
	public enum SystemLanguage
	{
		Afrikaans = 0,
		Arabic = 1,
		Chinese = 6,
		English = 10,
		French = 14,
		German = 15,
		Italian = 21,
		Japanese = 22,
		Korean = 23,
		Polish = 27,
		Portuguese = 28,
		Russian = 30,
		Spanish = 34,
		Turkish = 37,
		Ukrainian = 38,
		ChineseSimplified = 40,
		ChineseTraditional = 41,
		Unknown = 42
	}

	public enum NetworkReachability
	{
		NotReachable = 0,
		ReachableViaCarrierDataNetwork = 1,
		ReachableViaLocalAreaNetwork = 2
	}

	public static class Screen
	{
		public static int width { get; set; } = 1920;
		public static int height { get; set; } = 1080;
	}

	public static class SystemInfo
	{
		public static string deviceModel { get; set; } = "Stand-in Device";
		/// <summary>The device's own id; a setting, one id for every run unless the host sets another.</summary>
		public static string deviceUniqueIdentifier { get; set; } = "stand-in-device";
		public static string operatingSystem { get; set; } = "Android OS 8.0.0 / API-26";
		/// <summary>The colour format is supported; a depth target is not (the stand-in has no depth buffers).</summary>
		public static bool SupportsRenderTextureFormat(RenderTextureFormat format)
		{
			return format == RenderTextureFormat.ARGB32;
		}
	}

	public sealed class QualitySettings : Object
	{
		/// <summary>0 full texture resolution, 1 half, 2 a quarter, ...</summary>
		public static int masterTextureLimit { get; set; }
		public static int vSyncCount { get; set; } = 1;
	}
}
