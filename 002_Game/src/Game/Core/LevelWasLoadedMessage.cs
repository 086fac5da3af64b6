/*
 * Mail message that carries the number of the level just loaded.
 */
namespace Game.Core
{
	public class LevelWasLoadedMessage : Game.Mail.MailMessage
	{
		public int Level { get; private set; }

		public LevelWasLoadedMessage(int level) : base(StorageType.IMMEDIATE_NOTIFICATION)
		{
			Level = level;
		}
	}
}
