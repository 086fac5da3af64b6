// Stands in for PUN's PhotonMessageInfo: who sent an RPC, passed to an [RPC] method that takes it last.
public struct PhotonMessageInfo
{
	public readonly PhotonPlayer sender;

	public PhotonMessageInfo(PhotonPlayer sender)
	{
		this.sender = sender;
	}
}
