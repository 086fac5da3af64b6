using Game.Offers;
using GameUI;
using MVCS;
using MVCS.Controller;
using MVCS.Services;
using MVCS.Services.Happenings;
using MVCS.Services.Player;
using Zenject;

namespace Game.Core
{
	/// <summary>
	/// The context of the menu scene (its ContextHolder begins it). The services that Zenject
	/// makes are read from the scene's container, which the scene's installer hands over.
	/// </summary>
	public class MenuContext : Context
	{
		[WRInject]
		public static CoreGameUI CoreGameUI;

		[WRInject]
		public static ClanController ClanController;

		[WRInject]
		public static Wallet Wallet;

		[WRInject]
		public static GaragePresetsService GaragePresetsService;

		[WRInject]
		public static SaleController SaleController;

		[WRInject]
		public static MechsController Mechs;

		[WRInject]
		public static EquipmentsController Equipments;

		[WRInject]
		public static PromoController PromoController;

		[WRInject]
		public static HelpshiftService HelpshiftService;

		[WRInject]
		public static LeagueManager LeagueManager;

		[WRInject]
		public static FriendsManager FriendsManager;

		[WRInject]
		public static OfferTooltipsService OfferTooltipsService;

		[WRInject]
		public static VideoAdStateService VideoAdStateService;

		[WRInject]
		public static OfferManager OfferManager;

		[WRInject]
		public static QuestsManager QuestsManager;

		[WRInject]
		public static FestivalManager FestivalManager;

		[WRInject]
		public static FestivalPopupsNotificationService FestivalPopupsNotificationService;

		[WRInject]
		public static BadgesUpdateService BadgesUpdateService;

		[WRInject]
		public static LaboratoryService LaboratoryService;

		[WRInject]
		public static UpgradeController UpgradeController;

		[WRInject]
		public static Game.Inbox.PlayerInboxService PlayerInboxService;

		[WRInject]
		public static CompensationNotificationService CompensationNotificationService;

		[WRInject]
		public static SquadInvitationController SquadInvitationController;

		[WRInject]
		public static ChatManager ChatManager;

		[WRInject]
		public static InternalButtonService InternalButtonService;

		[WRInject]
		public static ShareService ShareService;

		// Clans: the clan screen's sign-in widget and expansion event.
		[WRInject]
		public static FacebookService FacebookService;

		[WRInject]
		public static Game.Clan.ClanExpansionEventService ClanExpansionEventService;

		/// <summary>
		/// The menu scene's Zenject container; null while no menu scene is installed.
		/// </summary>
		public static DiContainer ZenjectContainer;

		public static IUpgradeService UpgradeService
		{
			get { return FromZenject<IUpgradeService>(); }
		}

		public static IModulesService ModulesService
		{
			get { return FromZenject<IModulesService>(); }
		}

		public static IBuffShopService BuffShopService
		{
			get { return FromZenject<IBuffShopService>(); }
		}

		public static ShowSalePopupSignal ShowSalePopupSignal
		{
			get { return FromZenject<ShowSalePopupSignal>(); }
		}

		public static ShowBuffInfoSignal ShowBuffInfoSignal
		{
			get { return FromZenject<ShowBuffInfoSignal>(); }
		}

		public static ChangeEquipmentSignal ChangeEquipmentSignal
		{
			get { return FromZenject<ChangeEquipmentSignal>(); }
		}

		public static ISquadService SquadService
		{
			get { return FromZenject<ISquadService>(); }
		}

		public static ShowSquadErrorSignal ShowSquadErrorSignal
		{
			get { return FromZenject<ShowSquadErrorSignal>(); }
		}

		public static IHappeningService Happenings
		{
			get { return FromZenject<IHappeningService>(); }
		}

		public static ShowQuestsScreenSignal ShowQuestsScreenSignal
		{
			get { return FromZenject<ShowQuestsScreenSignal>(); }
		}

		public static ShowLotteryListSignal ShowLotteryListSignal
		{
			get { return FromZenject<ShowLotteryListSignal>(); }
		}

		public static MVCS.Services.Modes.IModesQueueService ModesQueueService
		{
			get { return FromZenject<MVCS.Services.Modes.IModesQueueService>(); }
		}

		public static ShowChooseModePopupSignal ShowChooseModePopupSignal
		{
			get { return FromZenject<ShowChooseModePopupSignal>(); }
		}

		/// <summary>
		/// The client's matchmaking (MatchMakingController.Instance): the modes the matchmaking
		/// screen searches.
		/// </summary>
		public static MatchMakingController MatchmakingController
		{
			get { return MatchMakingController.Instance; }
		}

		public static WorkshopService Workshop
		{
			get { return FromZenject<WorkshopService>(); }
		}

		/// <summary>
		/// The menu's upgrade controller takes the loaded player's upgrades, the running ones and
		/// those the server reports done, as it takes a garage's.
		/// </summary>
		public override void Begin()
		{
			base.Begin();
			if (UpgradeController != null && global::Player.isLoaded)
			{
				UpgradeController.Apply(new BattleMechs.Client.Message.GarageMessage { fullPlayer = global::Player.serverPlayerData });
			}
		}

		/// <summary>
		/// The menu scene is going: its container goes with it.
		/// </summary>
		public override void End()
		{
			ZenjectContainer = null;
			base.End();
		}

		private static T FromZenject<T>() where T : class
		{
			return ZenjectContainer != null ? ZenjectContainer.Resolve<T>() : null;
		}

		// Fields that wait for their service to compile (put each back as a [WRInject] public static
		// field when its service comes into the build): SquadController SquadController; DreamSquadService
		// DreamSquadService.
	}
}
