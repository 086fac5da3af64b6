// Stands in for PUN's ErrorCode: return codes of operation responses.
public static class ErrorCode
{
	public const short OK = 0;
	/// <summary>
	/// The server can't do this operation now (here: no server handles custom operations yet).
	/// </summary>
	public const short OperationNotAllowedInCurrentState = -3;
}
