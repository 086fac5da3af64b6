using Game.Match.Services;
using UI.Battle.Resurrection;

namespace Game.Core
{
	/// <summary>
	/// The context of a battle scene (its ContextHolder begins it and ends it with the scene).
	/// </summary>
	public class MatchContext : Context
	{
		[WRInject]
		public static InputBroker InputBroker;

		[WRInject]
		public static DynamicObjectService DynamicObjectService;

		[WRInject]
		public static MatchCurrencyStateManager MatchCurrencyStateManager;

		[WRInject]
		public static AutoSpawnService AutoSpawnService;
	}
}
