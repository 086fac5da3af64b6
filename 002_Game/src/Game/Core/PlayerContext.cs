namespace Game.Core
{
	/// <summary>
	/// The context of the signed-in player: squads and other services that outlive a scene.
	/// </summary>
	public class PlayerContext : Context
	{
		[WRInject]
		public static ModulePrototypeService ModulePrototypeService;

		[WRInject]
		public static SquadManager SquadManager;

		[WRInject]
		public static DuelManager DuelManager;

		[WRInject]
		public static AdsService AdsService;

		[WRInject]
		public static ShardsService ShardsService;

		[WRInject]
		public static QuestsController QuestsController;

		// Fields that wait for their service to compile (put each back as a [WRInject] public static
		// field when its service comes into the build): none.
	}
}
