using Game.Network;

namespace Game.ActorNetwork
{
	/// <summary>
	/// A part of an actor's network state: the owner writes it into each update, the other
	/// clients read it back in the same order and widths.
	/// </summary>
	public interface INetObserver
	{
		void NetworkSerialize(ref PhotonBitStream stream, PhotonMessageInfo info);

		void NetworkDeserialize(ref PhotonBitStream stream, PhotonMessageInfo info);
	}
}
