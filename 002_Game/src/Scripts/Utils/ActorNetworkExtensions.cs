using Game.ActorNetwork;

namespace Scripts.Utils
{
	public static class ActorNetworkExtensions
	{
		/// <summary>
		/// A missing network part has the role None.
		/// </summary>
		public static NetRole SafeGetNetRole(this IActorNetwork actorNetwork)
		{
			return actorNetwork == null ? NetRole.None : actorNetwork.netRole;
		}

		public static bool IsLocalControlled(this IActorNetwork actorNetwork)
		{
			return ActorNetwork.IsLocalControlledNetRole(actorNetwork.SafeGetNetRole());
		}
	}
}
