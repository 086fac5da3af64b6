using Game.Match.Services;

namespace Game.Core
{
	/// <summary>
	/// The context of a battle scene (its ContextHolder begins it and ends it with the scene).
	/// </summary>
	public class MatchContext : Context
	{
		[WRInject]
		public static DynamicObjectService DynamicObjectService;

		[WRInject]
		public static GameUI.BattleViewsNavigator BattleViewsNavigator;

		[WRInject]
		public static MultiKillService MultiKillService;

		[WRInject]
		public static MatchPresetsService MatchPresetsService;

		[WRInject]
		public static ResurrectionService ResurrectionService;

		[WRInject]
		public static MatchWallet MatchWallet;

		[WRInject]
		public static PlayerGameInfoService PlayerGameInfoService;

		[WRInject]
		public static InputBroker InputBroker;

		// Fields that wait for their service to compile (put each back as a [WRInject] public static
		// field when its service comes into the build, with the usings Game.Match.Services and
		// UI.Battle.Resurrection): MatchCurrencyStateManager MatchCurrencyStateManager;
		// AutoSpawnService AutoSpawnService.
	}
}
