using Game.UI;

namespace Game.Mail
{
	/// <summary>
	/// Asks the battle sound player to play a sound.
	/// </summary>
	public class PlaySoundMailMessage : MailMessage
	{
		public PlaySoundMailMessage(BattleSoundType soundType)
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<PlaySoundMailMessage>())
		{
			SoundType = soundType;
		}

		public BattleSoundType SoundType { get; private set; }
	}
}
