namespace GameUI
{
	/// <summary>
	/// A popup button's look; its name is the ChangeIconById id of the button's background.
	/// </summary>
	public enum ButtonDecisionColor
	{
		Neutral,
		Good,
		Minor,
		Blue,
	}
}
