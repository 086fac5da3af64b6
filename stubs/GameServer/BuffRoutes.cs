// Stands in for the game server's buff shop: the buffs on sale and the player's (none held until an offer gives some).
using System.Collections.Generic;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Buff;
using BattleMechs.Client.Message.Offer.Item;

namespace GameServer
{
	/// <summary>
	/// Two battle buffs on sale; the player holds and runs none until a bought offer's buff items
	/// are stored, new to the player.
	/// </summary>
	internal sealed partial class Routes
	{
		private readonly PlayerBuffInfoMessage _playerBuffs = new PlayerBuffInfoMessage
		{
			StoredBuffs = new Collection<StoredBuff>(),
			ActiveBuffs = new Collection<ActiveBuff>()
		};

		private void AddBuffRoutes()
		{
			_handlers["buff/shop"] = (p, read) => new BuffsInfoMessage
			{
				BuffInfos = new Collection<BuffInfo>
				{
					new BuffInfo { Id = "buff-soft-1h", Type = "Battle", Kind = "SOFT", Duration = 3600000, Percentage = 20, ShowInShop = true },
					new BuffInfo { Id = "buff-exp-1d", Type = "Battle", Kind = "EXP", Duration = 86400000, Percentage = 50, ShowInShop = true }
				},
				PlayerBuffs = _playerBuffs
			};
			_handlers["buff/get"] = (p, read) => _playerBuffs;
		}

		/// <summary>
		/// Stores an offer's buff item (none when null) among the player's buffs.
		/// </summary>
		private void StoreBuffs(OfferItemBuffsMessage buffs)
		{
			if (buffs == null)
				return;
			var stored = _playerBuffs.StoredBuffs.Find(b => b.id == buffs.BuffId);
			if (stored == null)
			{
				stored = new StoredBuff { id = buffs.BuffId };
				_playerBuffs.StoredBuffs.Add(stored);
			}
			stored.Amount += (int)buffs.Count;
			stored.NewBuffs += (int)buffs.Count;
		}
	}
}
