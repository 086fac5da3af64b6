namespace GameUI
{
	/// <summary>
	/// The festival popups, in the order a festival goes through them.
	/// </summary>
	public enum FestivalPopupMode
	{
		AnnouncementFirst,
		AnnouncementSecond,
		Beginner,
		Start,
		AboutToFinish,
		Finish,
	}
}
