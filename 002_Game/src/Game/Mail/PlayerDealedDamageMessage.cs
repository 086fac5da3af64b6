using Game.Damage;

namespace Game.Mail
{
	/// <summary>
	/// Posted when the player's robot has dealt damage, with what dealt it.
	/// </summary>
	public class PlayerDealedDamageMessage : MailMessage
	{
		public PlayerDealedDamageMessage(DamageInfo damageInfo)
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<PlayerDealedDamageMessage>())
		{
			DamageInfo = damageInfo;
		}

		public DamageInfo DamageInfo { get; private set; }
	}
}
