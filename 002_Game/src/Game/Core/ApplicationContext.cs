using BattleMechs.Client;
using Game.Core.Balance;
using Game.Level;
using Game.LOD;
using GameUI;

namespace Game.Core
{
	/// <summary>
	/// The context that lives as long as the application: App begins it first. Its services are
	/// begun in the order of the fields, the coroutine runner first, as mail is delivered on it.
	/// </summary>
	public class ApplicationContext : Context
	{
		[WRInject]
		public static CoroutineRunner CoroutineRunner;

		[WRInject]
		public static ResourcesService ResourcesService;

		[WRInject]
		public static Tasks.Manager Manager;

		[WRInject]
		public static MoneyController MoneyController;

		[WRInject]
		public static ServerBalanceService ServerBalanceService;

		[WRInject]
		public static GameSettingsManager GameSettingsManager;

		[WRInject]
		public static QualityService QualityService;

		[WRInject]
		public static RenderImageCacheService RenderImageCacheService;

		[WRInject]
		public static LevelController LevelController;

		[WRInject]
		public static Game.Network.MasterServerManager MasterServerManager;

		[WRInject]
		public static PlayerProfileStorageService PlayerProfileStorageService;

		[WRInject]
		public static ResourceReleaseService ResourceReleaseService;

		[WRInject]
		public static RuntimeStorageService RuntimeStorageService;

		/// <summary>
		/// Turns the server's pushes (Photon events) into mail: squad, matchmaking and clan notices.
		/// </summary>
		[WRInject]
		public static Game.Mail.PhotonEventsDispatcher PhotonEventsDispatcher;

		/// <summary>
		/// The client of the hangar server; not a service, it is made when the context begins.
		/// </summary>
		public static HangarClient HangarClient;

		/// <summary>
		/// Loads a found match's map and match (the matchmakers' and the squads' way into battle).
		/// </summary>
		public static IMatchLoaderService MatchLoaderService = new MatchLoaderService();

		/// <summary>
		/// Player profiles by id for the clan lists (over PlayerProfileStorageService).
		/// </summary>
		public static ProfileManager ProfileManager = new ProfileManager();

		/// <summary>
		/// The queue that the REST requests run on (the same service as Manager).
		/// </summary>
		public static Tasks.Manager TasksManager
		{
			get { return Manager; }
		}

		public override void Begin()
		{
			base.Begin();
			HangarClient = new HangarClient();
		}

		public override void End()
		{
			HangarClient = null;
			base.End();
		}
	}
}
