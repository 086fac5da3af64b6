using BattleMechs.Client;
using UnityEngine;

namespace Game.Common
{
	public static class PlatformHelper
	{
		public enum Platform
		{
			Unknown, GooglePlay, AppStore, Amazon, Gameroom, Steam
		}

		public static Platform CurrentPlatform
		{
			get
			{
				#if UNITY_ANDROID
				return Platform.GooglePlay;
				#elif UNITY_IPHONE
				return Platform.AppStore;
				#elif UNITY_STANDALONE_WIN || UNITY_STANDALONE_LINUX || UNITY_STANDALONE_OSX
				return Platform.Steam;
				#else
				return Platform.Unknown;
				#endif
			}
		}
	}
}
