using strange.extensions.signal.impl;

namespace Game.Core
{
	/// <summary>
	/// The workshop's status changed (a slot is ready to collect or the next one's time moved):
	/// the workshop's badges read it anew.
	/// </summary>
	public class WorkshopBadgeUpdate : Signal
	{}
}
