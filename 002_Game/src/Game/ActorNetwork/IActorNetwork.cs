using System;

namespace Game.ActorNetwork
{
	/// <summary>
	/// An actor's network part: its role and the owner's last serialized time.
	/// </summary>
	public interface IActorNetwork
	{
		NetRole netRole { get; }

		/// <summary>
		/// Passes the new role, the old role and the sender.
		/// </summary>
		event Action<NetRole, NetRole, IActorNetwork> NetRoleChangedEvent;

		/// <summary>
		/// Local time at which the owner's last state was serialized.
		/// </summary>
		float ownerSerializedLocalTime { get; }

		PhotonView photonView { get; }
	}
}
