// Stands in for Google Play Games for Unity (GooglePlayGames): the platform is set up and activated, and no one is ever signed in.
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		private static PlayGamesClientConfiguration _configuration;
		private static PlayGamesPlatform _instance;

		private PlayGamesPlatform(PlayGamesClientConfiguration configuration)
		{
			Configuration = configuration;
		}

		public PlayGamesClientConfiguration Configuration { get; private set; }

		/// <summary>
		/// The configuration Activate builds the platform with.
		/// </summary>
		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
			_configuration = configuration;
		}

		/// <summary>
		/// Makes the platform (with the default configuration if none was given) and returns it.
		/// </summary>
		public static PlayGamesPlatform Activate()
		{
			if (_instance == null)
				_instance = new PlayGamesPlatform(_configuration ?? new PlayGamesClientConfiguration.Builder().Build());
			return _instance;
		}
	}
}

namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration
	{
		private PlayGamesClientConfiguration()
		{
		}

		public class Builder
		{
			public PlayGamesClientConfiguration Build()
			{
				return new PlayGamesClientConfiguration();
			}
		}
	}

	/// <summary>
	/// Gets the results of cloud-save loads and updates (GooglePlayGames.Native.AppStateClient).
	/// </summary>
	public interface OnStateLoadedListener
	{
	}
}
