namespace Game.Core
{
	/// <summary>
	/// The hangar client's connection: none, joining the hangar room, or ready for requests.
	/// </summary>
	public enum HangarClientState
	{
		DISCONNECTED,
		CONNECTING,
		READY,
	}
}
