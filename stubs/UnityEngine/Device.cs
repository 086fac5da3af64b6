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

	public enum ScreenOrientation
	{
		Portrait = 1,
		PortraitUpsideDown = 2,
		LandscapeLeft = 3,
		LandscapeRight = 4,
		AutoRotation = 5
	}

	public static class Screen
	{
		public static int width { get; set; } = 1920;
		public static int height { get; set; } = 1080;
		public static float dpi { get; set; } = 320f;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
		public static int sleepTimeout { get; set; } = -2;
	}

	public static class SystemInfo
	{
		public static string deviceModel { get; set; } = "Stand-in Device";
		public static string deviceName { get; set; } = "stand-in";
		public static string deviceUniqueIdentifier { get; set; } = "00000000000000000000000000000000";
		public static string operatingSystem { get; set; } = "Android OS 8.0.0 / API-26";
		public static int systemMemorySize { get; set; } = 4096;
		public static int graphicsMemorySize { get; set; } = 1024;
		public static string graphicsDeviceName { get; set; } = "Stand-in GPU";
		public static int processorCount { get; set; } = 4;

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
		public static int antiAliasing { get; set; }
	}
}
