using Game.Mail;

namespace Game.Core
{
	/// <summary>
	/// A service that can take the app's pause mail: a subclass that subscribes to AppPauseMessage
	/// gets it here. A controller that ignores pauses keeps this.
	/// </summary>
	public abstract class Controller : Service, IMailSubscriber<AppPauseMessage>
	{
		public virtual void MailReceived(AppPauseMessage message)
		{
		}
	}
}
