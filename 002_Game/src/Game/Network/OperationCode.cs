namespace Game.Network
{
	/// <summary>
	/// Photon operation and event codes of the game: Authenticate is Photon's own; REQUEST carries a
	/// hangar request, PUSH_NOTIFICATION is the event of a pushed notification (under 200, the
	/// codes PUN hands to OnEventCall).
	/// </summary>
	public static class OperationCode
	{
		public const byte REQUEST = 1;
		public const byte HELLO = 2;
		public const byte PING = 3;
		public const byte PUSH_NOTIFICATION = 4;
		public const byte Authenticate = 230;
	}
}
