using GameUI;
using MVCS;
using MVCS.Controller;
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
		public static FestivalManager FestivalManager;

		[WRInject]
		public static LeagueManager LeagueManager;

		[WRInject]
		public static UpgradeController UpgradeController;

		[WRInject]
		public static SquadController SquadController;

		[WRInject]
		public static DreamSquadService DreamSquadService;

		[WRInject]
		public static InternalButtonService InternalButtonService;

		[WRInject]
		public static LaboratoryService LaboratoryService;

		[WRInject]
		public static BadgesUpdateService BadgesUpdateService;

		/// <summary>
		/// The menu scene's Zenject container; null while no menu scene is installed.
		/// </summary>
		public static DiContainer ZenjectContainer;

		public static ModulesService ModulesService
		{
			get { return FromZenject<ModulesService>(); }
		}

		public static IUpgradeService UpgradeService
		{
			get { return FromZenject<IUpgradeService>(); }
		}

		public static SquadService SquadService
		{
			get { return FromZenject<SquadService>(); }
		}

		public static IBuffShopService BuffShopService
		{
			get { return FromZenject<IBuffShopService>(); }
		}

		public static ShowSalePopupSignal ShowSalePopupSignal
		{
			get { return FromZenject<ShowSalePopupSignal>(); }
		}

		private static T FromZenject<T>() where T : class
		{
			return ZenjectContainer != null ? ZenjectContainer.Resolve<T>() : null;
		}
	}
}
