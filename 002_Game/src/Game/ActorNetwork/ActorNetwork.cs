using Game.Actor;

namespace Game.ActorNetwork
{
	/// <summary>
	/// An actor's network part.
	/// </summary>
	public class ActorNetwork : BehaviourActorComponent
	{
		/// <summary>
		/// The roles driven on this device: the local player online or offline, and an actor with
		/// no network part at all.
		/// </summary>
		public static bool IsLocalControlledNetRole(NetRole netRole)
		{
			return netRole == NetRole.LocalControlledOnline || netRole == NetRole.LocalControlledOffline
				|| netRole == NetRole.None;
		}
	}
}
