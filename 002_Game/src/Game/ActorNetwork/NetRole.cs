namespace Game.ActorNetwork
{
	/// <summary>
	/// Who drives an actor: nobody known yet (None when there is no network part, Uninitialized
	/// before a role is given), the local player online or offline, or a remote peer.
	/// </summary>
	public enum NetRole
	{
		None,
		Uninitialized,
		LocalControlledOnline,
		LocalControlledOffline,
		RemoteControlled
	}
}
