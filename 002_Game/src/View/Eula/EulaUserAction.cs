namespace View.Eula
{
	/// <summary>
	/// What the player chose in an agreement popup: accept it, or ask to read its text.
	/// </summary>
	public enum EulaUserAction
	{
		Accept,
		RequestContents
	}
}
