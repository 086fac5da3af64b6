/*
 * Mail message that delivers a battle result as an immediate notification, with an id generated
 * from its own type.
 */
using Game.Mail;

namespace Game.Logger
{
	public class BattleResultReceivedMailMessage : MailMessage
	{
		public BattleResultInfo BattleResult { get; private set; }

		public BattleResultReceivedMailMessage(BattleResultInfo battleResult) : base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<BattleResultReceivedMailMessage>())
		{
			BattleResult = battleResult;
		}
	}
}
