using GameUI;

namespace Game.Inbox
{
	/// <summary>
	/// What a festival popup shows: its mode (announcement, start, about to finish, finish ...),
	/// which also picks the popup's prefab.
	/// </summary>
	public class FestivalPopupNotification
	{
		public FestivalPopupNotification(FestivalPopupMode mode)
		{
			Mode = mode;
		}

		public FestivalPopupMode Mode { get; private set; }
	}
}
