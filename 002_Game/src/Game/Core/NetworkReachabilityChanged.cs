using Game.Mail;

namespace Game.Core
{
	/// <summary>
	/// Posted when the internet becomes reachable or unreachable.
	/// </summary>
	public class NetworkReachabilityChanged : MailMessage
	{
		public NetworkReachabilityChanged(bool reachable)
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<NetworkReachabilityChanged>())
		{
			Reachable = reachable;
		}

		public bool Reachable { get; private set; }
	}
}
