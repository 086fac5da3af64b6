using BattleMechs.Client.Message;

namespace BattleMechs.Client
{
	/// <summary>
	/// A failed server call: the transport status (200 when the body carried the error), the error
	/// code and the server's message, which may be null.
	/// </summary>
	public delegate void ErrorCallback(int status, ResponseError code, ErrorMessage msg);
}
