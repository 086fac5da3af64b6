using Game.Mail;

namespace Game.Core
{
	/// <summary>
	/// Posted when the hangar client's connection state changes, with the new state.
	/// </summary>
	public class HangarClientStateChanged : MailMessage
	{
		public HangarClientStateChanged(HangarClientState state)
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<HangarClientStateChanged>())
		{
			State = state;
		}

		public HangarClientState State { get; private set; }
	}
}
