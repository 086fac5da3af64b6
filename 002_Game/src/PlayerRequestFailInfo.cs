using BattleMechs.Client.Message;

/// <summary>
/// A failed player request: the reason the popups switch on and the server's error message (null
/// when there was none).
/// </summary>
public class PlayerRequestFailInfo
{
	public readonly PlayerRequestFailReason reason;

	public PlayerRequestFailInfo(PlayerRequestFailReason reason, ErrorMessage errorMessage)
	{
		this.reason = reason;
		ErrorMessage = errorMessage;
	}

	public ErrorMessage ErrorMessage { get; private set; }
}
