using System.Collections.Generic;
using BattleMechs.Client.Message;

namespace Game.Mail
{
	/// <summary>
	/// Posted when several shard balances change at once; each entry is a shard id with its new
	/// count.
	/// </summary>
	public class WalletManyShardsChangedMailMessage : MailMessage
	{
		public WalletManyShardsChangedMailMessage(IList<IdWithLong> changedShards)
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<WalletManyShardsChangedMailMessage>())
		{
			ChangedShards = changedShards;
		}

		public IList<IdWithLong> ChangedShards { get; private set; }
	}
}
