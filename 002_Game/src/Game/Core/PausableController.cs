using Game.Mail;

namespace Game.Core
{
	/// <summary>
	/// A controller that hears the app's pause and resume from Begin to End.
	/// </summary>
	public abstract class PausableController : Controller
	{
		public override void Begin()
		{
			MailMessenger.Subscribe<AppPauseMessage>(this);
		}

		public override void End()
		{
			MailMessenger.Unsubscribe<AppPauseMessage>(this);
		}
	}
}
