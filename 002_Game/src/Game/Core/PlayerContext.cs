namespace Game.Core
{
	/// <summary>
	/// The context of the signed-in player: squads and other services that outlive a scene.
	/// </summary>
	public class PlayerContext : Context
	{
		[WRInject]
		public static SquadManager SquadManager;

		[WRInject]
		public static SquadManagerV2 SquadManagerV2;
	}
}
