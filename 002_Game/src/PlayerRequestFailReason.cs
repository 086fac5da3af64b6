/// <summary>
/// Why a player request failed, as the error popups tell it apart. NONE and None are one value:
/// both spellings are in use.
/// </summary>
public enum PlayerRequestFailReason
{
	NONE,
	None = NONE,
	Unknown,
	NetworkError,
	SubmissionTimeExceeded,
	SocialNetProblem,
	Maintenance,
	ServerLocked,
	AccountSuspended,
	RequestNotFound
}
